/*
 * Singleton holding shared state: a video panel shown only after a card click, a capped card
 * counter and a defeated-opponent count. It also loads the SeleccionIdioma scene on request.
 */
using UnityEngine;

public class GlobalVariables : Singleton<GlobalVariables> {

    public GameObject videoPanel;
    public bool cardClicked;
    public int cardCount = 0;
    public int defeatedOpponents = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ShowVideoPanel()
    {
        if (cardClicked)
        {
            videoPanel.SetActive(true);
        }        
    }

    public void VideoWatched()
    {
        print("videoPanel " + videoPanel.name);
        videoPanel.SetActive(false);
    }

    public void GoToMainMenu() {
        Application.LoadLevel("SeleccionIdioma");
    }

    /// <summary>
    /// Increments up to 3 and returns the new value. From the third call on, it stays at 3.
    /// </summary>
    public int CardCount() {
        if (cardCount < 3)
            cardCount++;
        return cardCount;
    }
}
