/*
 * Lights a number of star objects for the character whose small profile picture matches the parent
 * Image's texture. This runs once, 0.01 s after Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class EstrellasSeleccion : MonoBehaviour {

    public int character;
    public List<GameObject> Estrellas;
    private Texture2D portrait;

	// Use this for initialization
    IEnumerator Start()
    {
        yield return new WaitForSeconds(.01f);
        keepStarsUpdated();
	}

    void keepStarsUpdated() {
        portrait = transform.parent.GetComponent<Image>().mainTexture as Texture2D;
        // If no portrait matches, index 0 is used. If several match, the last one wins.
        int _indice =0;
        for (int i = 0 ; i < UFE.config.characters.Length; i++)
        {
            if (portrait == UFE.config.characters[i].profilePictureSmall)
            {
                _indice = i;
            }
        }
        
        foreach (GameObject estrella in Estrellas)
        {
            estrella.SetActive(false);            
        }

        // The number of stars shown is level minus 3, capped at the list size. For example, level
        // 5 lights two stars, and level 3 or below lights none.
        for (int j = 0; j < Estrellas.Count && j < CharacterManager.Instance.characters[_indice].level - 3; j++)
        {
            Estrellas[j].SetActive(true);
        }
    }
}
