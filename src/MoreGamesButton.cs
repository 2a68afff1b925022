using UnityEngine;

public class MoreGamesButton : MonoBehaviour
{

    public string URL_Android;
    public string URL_IOS;

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
#if UNITY_IOS
            Application.OpenURL(URL_IOS);
#else
            Application.OpenURL(URL_Android);
#endif
        }
    }
}
