/*
 * Start creates three CardBack prefabs at x -5, 0 and 5 with this object's rotation and parents
 * each to this object; Update does nothing.
 */
using UnityEngine;


public class DailyEvent : MonoBehaviour {

    GameObject[] cards = new GameObject[3];
    
    void Start() {
        
        //Card Generator
        cards[0] = Instantiate(Resources.Load("CardBack"), new Vector3(-5,0,0), this.transform.rotation) as GameObject;
        cards[1] = Instantiate(Resources.Load("CardBack"), new Vector3(0,0,0 ), this.transform.rotation) as GameObject;
        cards[2] = Instantiate(Resources.Load("CardBack"), new Vector3(5,0,0), this.transform.rotation) as GameObject;

        // Setting the parent after instantiation keeps the world positions given above.
        foreach (GameObject card in cards) {
			card.transform.parent = this.transform;
        }
    }

    // Update is called once per frame
    void Update () {
	
	}

}
