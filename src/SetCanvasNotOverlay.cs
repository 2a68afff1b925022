/*
 * On start, sets the parent Canvas to screen-space overlay, or to camera rendering through the
 * main camera after placing and angling that camera.
 */
using UnityEngine;

public class SetCanvasNotOverlay : MonoBehaviour {

	public bool overlay;

	void Start () {
		if (overlay) {
			transform.parent.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
		} else {
			Camera.main.transform.position = new Vector3(0,1,-10);
			Camera.main.transform.eulerAngles = new Vector3(7,0,0);
			Camera.main.fieldOfView = 60;

			transform.parent.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
			transform.parent.GetComponent<Canvas>().worldCamera = Camera.main;
		}
	}

	void Update () {
	}
}
