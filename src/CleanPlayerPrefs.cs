using UnityEngine;

public class CleanPlayerPrefs : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
        // Clears all saved data every time this object starts.
        PlayerPrefs.DeleteAll();
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
