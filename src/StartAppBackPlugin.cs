using UnityEngine;
using StartApp;

public class StartAppBackPlugin : MonoBehaviour {

    // Use this for initialization
    void Start () {
        StartAppWrapper.loadAd ();
	}
	
	// Update is called once per frame
	void Update () {
        // Quits only when the back key is released and StartApp did not consume the press, e.g. by
        // showing its own ad.
        if (Input.GetKeyUp(KeyCode.Escape) && !StartAppWrapper.onBackPressed(name))
        {
            exit();
        }
    }

    private void exit()
    {
        Application.Quit ();
    }
}
