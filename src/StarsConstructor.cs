/*
 * Collects star objects from nested children at Awake, then build shows the first n of them and
 * hides the rest.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarsConstructor : MonoBehaviour {

	List<GameObject>Stars = new List<GameObject>() ;
	int currentActive = -1;
	void Awake () {

		init ();
	}

	/// <summary>
	/// Stars come from grandchildren named exactly Estrellas inside children whose names contain
	/// Estrellas, in hierarchy order.
	/// </summary>
	void init (){
		foreach (Transform child in this.transform) {
			if (child.gameObject.name.Contains ("Estrellas")) {
				foreach (Transform child2 in child) {
					if (child2.gameObject.name == "Estrellas") {
						foreach (Transform child3 in child2) {
							Stars.Add (child3.gameObject);
						}
					}
				}
			}
		}
	}
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Repeating the current n does nothing; with 5 stars, n = 2 activates Stars[0] and Stars[1],
	/// and n above the count shows all.
	/// </summary>
	public void build(int n){

		if (currentActive == n) {
			return;
		}
		foreach (GameObject star in Stars) {
			star.SetActive (false);
		}

		for (int i = 0; i < Stars.Count; i++) {
			currentActive = n;
			if (i < n) {
					Stars[i].SetActive(true);	
			}

		}
	}
}
