/*
 * Chooses which bow object is shown at start. When no object named "Game" exists, bowToDisable is
 * shown and backBow hidden; otherwise the reverse.
 */
using UnityEngine;
using RootMotion.FinalIK;

public class DisableBow : MonoBehaviour {
    public GameObject bowToDisable;
    public GameObject backBow;
    // Use this for initialization
    void Start () {
        if (!GameObject.Find("Game"))
        {
            bowToDisable.SetActive(true);
            backBow.SetActive(false);
           
        }
        else
        {
            bowToDisable.SetActive(false);
            backBow.SetActive(true);
           
        }

    }
    
}
