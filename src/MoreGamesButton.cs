using UnityEngine;

public class MoreGamesButton : MonoBehaviour
{

    public string URL_Android;
    public string URL_IOS;

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            // Always opens the Android URL; URL_IOS is never read.
            Application.OpenURL(URL_Android);
        }
    }
}
