/*
 * Holds id, labels and a button for one entry; onClickOpenLink opens url through
 * Application.OpenURL.
 */
using UnityEngine;

public class infoSuKien : MonoBehaviour {
	public int idSukien ;
	public string url;
	public UILabel Title;
	public UILabel Description;
	public UIButtonMessage ButtonLink;
	
	
	public void onClickOpenLink(){
		Application.OpenURL(url);
	}
}
