/*
 * Shows the flag sprite for the current language. cambiar toggles between languages 0 and 1, saves
 * the choice, and reloads either Start or LoadingAsync.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class cambiarIdioma : MonoBehaviour {

    public bool start_scene;
	public List<Sprite> banderas;
	private Image i;

	// Use this for initialization
	void Start () {
		i = GetComponent <Image>();
        i.sprite = banderas[Multilenguaje.Instance.idioma];
	
	}
	
    public void cambiar()
    {
        // 1 minus the index swaps 0 and 1, so this only toggles between two languages.
        Multilenguaje.Instance.idioma = 1 - Multilenguaje.Instance.idioma;
        print("About to set language " + Multilenguaje.Instance.idioma);
        PlayerPrefs.SetInt("key_idioma", Multilenguaje.Instance.idioma);

        if (start_scene)
            UnityEngine.Application.LoadLevel("Start");
        else
            UnityEngine.Application.LoadLevel("LoadingAsync");
	}
}
