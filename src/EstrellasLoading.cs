/*
 * Shows a player's difficulty as stars by polling DificultadManager every 0.1 seconds from Start,
 * lighting level minus three stars in list order and hiding the rest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EstrellasLoading : MonoBehaviour {

    public int player;
    public List<GameObject> Estrellas;

	void Start () {
        StartCoroutine(keepStarsUpdated());
    }

    IEnumerator keepStarsUpdated () {
        // Read on each refresh, so later level changes are seen. Any player other than 1 reads
        // p2Level.
        int estrellasActivadas;
        while (true) {
            if (player == 1) {
                // Level 5 gives 2 stars; level 3 or below gives zero or less, so none light.
                estrellasActivadas = DificultadManager.Instance.p1Level - 3;
            } else {
                estrellasActivadas = DificultadManager.Instance.p2Level - 3;
            }
            // Clearing first makes a lower level hide stars lit earlier.
            foreach (GameObject g in Estrellas) {
                g.SetActive(false);
            }
            // The Count check keeps high levels inside the list.
            for (int i = 0; i < Estrellas.Count && i < estrellasActivadas; i++) {
                Estrellas[i].SetActive(true);
            }

            yield return new WaitForSeconds(0.1f);
        }
    }
}
