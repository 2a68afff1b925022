/*
 * Each time it is enabled, sets this Text to the name of the character whose index the sibling
 * big-image Card holds.
 */
using UnityEngine;
using UnityEngine.UI;

public class FillName : MonoBehaviour {

    private Text nameText;

    

	// Use this for initialization
	void OnEnable () {
        nameText = GetComponent<Text>();
        int _indice = transform.parent.FindChild("UpgradesPanel/ImagenGrande").GetComponent<Card>().indice;
        nameText.text = UFE.config.characters[_indice].characterName;

	}
}
