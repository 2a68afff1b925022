/*
 * Shows the first child of the IAP canvas on request, and hides its own GameObject. The canvas is
 * found by tag once, in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActivateGameobject : MonoBehaviour{

    private GameObject iapCanvas;

    // Use this for initialization
    void Start () {
        iapCanvas = GameObject.FindGameObjectWithTag("IAPCanvas").gameObject;
    }

    public void Activate()
    {
        iapCanvas.transform.GetChild(0).gameObject.SetActive(true);
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }
}
