/*
 * Loads a translation dictionary from the Diccionario text resource. Each line is split on '|':
 * the first field is the id and each later field is one language's text. The language index comes
 * from key_idioma in PlayerPrefs. In Start, a FIRST_RUN value of "no" destroys the
 * CharacterManager object and loads the Start scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class Multilenguaje : Singleton<Multilenguaje> {

	public class Palabra{
		public int id;
		public List<string> idiomas;
		public Palabra(int _id, List<string> _idiomas){
			id = _id;
			idiomas = _idiomas;
		}
	}

    private const string englishSeparator = ",";
    private const string spanishSeparator = ".";


	public int idioma;
    public GameObject UI_idioma;
	private List <Palabra> diccionario;

	// Use this for initialization
	void Awake () {
		init ();
	}

	void Start (){
		init ();
		if (PlayerPrefs.GetString ("FIRST_RUN") == "no") {
            if(UI_idioma != null)
                UI_idioma.SetActive(true);
            CharacterManager[] objs = FindObjectsOfType<CharacterManager>();
            GameObject charManagerGO = GameObject.Find("CharacterManager");
            if(charManagerGO != null)
                DestroyImmediate(charManagerGO);
			Application.LoadLevel ("Start");
		}
	}

	// Update is called once per frame
	void Update () {

	}

	void init (){
		idioma = PlayerPrefs.GetInt ("key_idioma",0);
		diccionario = new List <Palabra>();
		TextAsset tx = Resources.Load<TextAsset>("Diccionario");
		var txt = tx.ToString();
		string[] lineas = txt.Split('\n');
		foreach (string linea in lineas) {
			// A blank line, such as a trailing newline, holds no entry and is skipped.
			if (linea.Trim().Length == 0) continue;
			string[] trads = linea.Split('|');
			List<string> idiomas = new List<string>() ;
			for(int i = 1; i < trads.Length; i++){
				idiomas.Add(trads[i]);
			}
			diccionario.Add(new Palabra(System.Convert.ToInt32(trads[0]) , idiomas));
		}
	}

	public string getTraduccion(int _id){
		string traduccion = string.Empty;
		// Looks entries up by list position, not by the stored id, so lines must hold ids from 0
		// in order. For example, id 5 reads the sixth nonblank line.
		traduccion = diccionario [_id].idiomas [idioma];
		return traduccion;
	}

	void imprimir_diccionario(){
		foreach (Palabra p in diccionario) {
			print (p.id + " -> " + p.idiomas [0] + " - " + p.idiomas [1]);
		}
	}

    public string GetThousandSeparator()
    {
        string result = string.Empty;

        // Only languages 0 and 1 have a separator; any other index gives an empty string.
        if (idioma == 0)
            result = englishSeparator;
        else if (idioma == 1)
            result = spanishSeparator;

        return result;
    }
}
