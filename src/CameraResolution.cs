/*
 * At startup, requests a fullscreen resolution whose width-to-height ratio equals targetAspect by
 * shrinking whichever dimension is too large.
 */
using UnityEngine;

public class CameraResolution : MonoBehaviour {

	public float targetAspect= 3.0f / 2.0f; //perferct screen : 3 : 2
	// Use this for initialization
	void Awake () {
		float _windowAspect = (float)Screen.width / (float)Screen.height;
		if(_windowAspect != targetAspect){
			if(_windowAspect > targetAspect){
				// Example: 1920x1080 becomes (int)(1080*1.5) = 1620 wide.
				Screen.SetResolution((int)(Screen.height * targetAspect) , Screen.height , true);
			}else{
				Screen.SetResolution (Screen.width , (int)(Screen.width / targetAspect), true);
			}
		}
	}
	
}
