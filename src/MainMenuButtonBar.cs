using UnityEngine;

/// <summary>
/// Has no behaviour; the field is never read.
/// </summary>
public class MainMenuButtonBar : MonoBehaviour
{
    private bool positionCorrected;
    // Use this for initialization
    void Start()
    {
    }
}
