/*
 * Holds an entry's id, title and description labels, and opens url when clicked.
 */
using UnityEngine;

public class infoKhuyenMai : MonoBehaviour {

	public int idKhuyenmai ;
	public string url;
	public UILabel Title;
	public UILabel Description;
	public UIButtonMessage ButtonLink;

	public void onClickOpenLink(){
		Application.OpenURL(url);
	}
}
