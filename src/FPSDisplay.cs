/*
 * Shows a smoothed frame rate as a whole number.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSDisplay : MonoBehaviour
{
    private float deltaTime = 0.0f;

    public Text textDisplay;

    void Update()
    {
        // Each frame moves the average 10% toward the latest delta; an average of 0.02 s displays
        // as 50 fps.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        float _msec = deltaTime * 1000.0f;
        float _fps = 1.0f / deltaTime;
        string text = string.Format("{1:0.} fps", _msec, _fps);
        textDisplay.text = text;
    }
}
