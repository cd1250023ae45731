/*
 * Plays the intro movie full screen on black with hidden controls, then starts a coroutine that
 * waits 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class IntroClip : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Handheld.PlayFullScreenMovie ("intro720.mp4", Color.black, FullScreenMovieControlMode.Hidden);
		StartCoroutine (callgame ());
	}
	private IEnumerator callgame()
	{
		yield return new WaitForSeconds(0.1f);
	}
}
