/*
 * Places this object's y at 10 times the screen aspect ratio (height over width), plus 1.
 */
using UnityEngine;

public class StartTop : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		Vector3 pos = this.gameObject.transform.position;
		float customCameraSize = 10.0f * ((float)Screen.height/Screen.width) + 1;
		pos.y = customCameraSize;
		this.gameObject.transform.position = pos;
	}
}
