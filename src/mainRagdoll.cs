/*
 * Moves the main camera to follow this object once it enters the outer 0.3 viewport band on any
 * side. The camera is then placed so the object sits at that band's edge. Each axis moves only
 * while the camera hasn't passed half of worldViewArea in that direction. Example: with a width of
 * 20, an object left of 0.3 puts the camera 6 units to its right.
 */
using UnityEngine;

public class mainRagdoll : MonoBehaviour {
	const float border = 0.3f;
	Vector3 CameraPos;
	Vector3 ObjectPos;
	bool camMoved;
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		CameraPos = Camera.main.transform.position;
		ObjectPos = Camera.main.WorldToViewportPoint(gameObject.transform.position);
		if(ObjectPos.x < border && CameraPos.x > -MApplication.instance.worldViewArea.width*0.5f) {
			CameraPos.x = gameObject.transform.position.x + MApplication.instance.worldViewArea.width * (0.5f - border);
			camMoved = true;
		}
		if(ObjectPos.x > 1-border && CameraPos.x < MApplication.instance.worldViewArea.width*0.5f) {
			CameraPos.x = gameObject.transform.position.x - MApplication.instance.worldViewArea.width * (0.5f - border);
			camMoved = true;
		}
		if(ObjectPos.y < border && CameraPos.y > -MApplication.instance.worldViewArea.height*0.5f) {
			CameraPos.y = gameObject.transform.position.y + MApplication.instance.worldViewArea.height * (0.5f - border);
			camMoved = true;
		}
		if(ObjectPos.y > 1-border && CameraPos.y < MApplication.instance.worldViewArea.height*0.5f) {
			CameraPos.y = gameObject.transform.position.y - MApplication.instance.worldViewArea.height * (0.5f - border);
			camMoved = true;
		}
		// The position is written once, after all four checks, so horizontal and vertical
		// corrections combine.
		if(camMoved) {
			Camera.main.transform.position = CameraPos;
			camMoved = false;
		}
	}
}
