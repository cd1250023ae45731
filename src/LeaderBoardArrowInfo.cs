using UnityEngine;
using System.Collections;

public class LeaderBoardArrowInfo : MonoBehaviour
{
	public int fishID;
	public UITexture Fishpic;
	public string url;
	/// <summary>
	/// Stores this button's 1-based fish ID in the shared static that onClickSort sends.
	/// </summary>
	public void onClickThis(){
		LeaderboardManager.fishType = this.fishID;
		Debug.Log ("fishID" + fishID);
	}
	/// <summary>
	/// Coroutine that only runs when started; OpenFishPanel starts it for each button.
	/// </summary>
	public IEnumerator autoLoad() {
		// Start a download of the given URL
		WWW www = new WWW (url);

		// Wait for download to complete
		yield return www;

		// assign texture
		Fishpic.mainTexture = www.texture;
	}
}
