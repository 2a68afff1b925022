using UnityEngine;

public class setIdioma : MonoBehaviour {

    public GameObject UI_idioma;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void set(int n){

        Multilenguaje.Instance.idioma = n;
        print("About to set language " + Multilenguaje.Instance.idioma);

		PlayerPrefs.SetInt ("key_idioma",n);

        // Destroys the language UI before the load so it does not stay on screen.
        Destroy(UI_idioma);
		Application.LoadLevel ("Start");
    }
}
