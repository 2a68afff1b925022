using UnityEngine;

public class CheatBattle : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(Input.GetKey(KeyCode.V))
        {
            // Holding V drops player 2 to 1 life point every frame.
            UFE.GetPlayer2().currentLifePoints = 1;
        }
    }
}
