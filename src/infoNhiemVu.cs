/*
 * Holds an id, title and description labels and a button; onClickOpenLink passes url to
 * Application.OpenURL.
 */
using UnityEngine;

public class infoNhiemVu : MonoBehaviour {

    public int idNhiemvu;
    public string url;
    public UILabel Title;
    public UILabel Description;
    public UIButtonMessage ButtonLink;

    public void onClickOpenLink(){
		Application.OpenURL(url);
	}
}
