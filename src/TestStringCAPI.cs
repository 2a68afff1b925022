using UnityEngine;

public class TestStringCAPI : MonoBehaviour {
	// Use this for initialization
	void Start () {
        for (int i = 0; i < 10; i++)
        {
            // In "010001" the zeros are at indices 1, 2, 3 and 4, so each line prints one of
            // those.
            Debug.Log(StringCAPI.getRandomIndexWithValue("010001", "0"));    
            
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
