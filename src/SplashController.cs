/*
 * A coroutine logs, waits the given number of seconds, then loads the scene named in the scene
 * field.
 */
using UnityEngine;
using System.Collections;

public class SplashController : MonoBehaviour {

    public int time;
    public string scene;

	// Use this for initialization
	void Start () {

	}

    IEnumerator WaitAndLoad(float time) {
        DebugPanel.Log("WaitAndLoad");
        yield return new WaitForSeconds(time);
        Application.LoadLevel(scene);
    }
}
