/*
 * Sets this Image to the in-game portrait of player 1's or player 2's character. It tries again
 * every frame while the sprite is still null.
 */
using UnityEngine;
using UnityEngine.UI;

public class PortraitInGame : MonoBehaviour {

    public bool player1;

	// Use this for initialization
	void Start () {
	    init();
	}

    void OnEnable() { 
    }

    void init()
    {

        
        if (player1)
        {
            for (int i = 0; i < UFE.config.characters.Length; i++)
            {              
                // Player 1 is matched by exact characterName. Player 2 is matched when the config
                // entry's name is contained in the player object's name. With several matches, the
                // last one wins.
                if (UFE.config.player1Character.characterName == UFE.config.characters[i].characterName)
                    GetComponent<Image>().sprite = CharacterManager.Instance.characters[i].PortraitInGame;           
            }
        }
        else {
            for (int i = 0; i < UFE.config.characters.Length; i++)
            {
                if (UFE.config.player2Character.name.Contains(UFE.config.characters[i].name))
                    GetComponent<Image>().sprite = CharacterManager.Instance.characters[i].PortraitInGame;
            }
        }
    }

	// Update is called once per frame
	void Update () {
        if (GetComponent<Image>().sprite == null) { init(); }
        
	}
}
