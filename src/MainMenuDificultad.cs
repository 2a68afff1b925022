/*
 * Remembers which mode was chosen. Story mode is the default, and setModoHistoria can change it.
 * loadModo then sends mainMenuScreen to the story screen or the versus screen to match.
 */
using UnityEngine;

public class MainMenuDificultad : MonoBehaviour
{
    public DefaultMainMenuScreen mainMenuScreen;
    public GameObject mainMenu;
    public bool modo_historia = true;

    public void loadModo()
    {
        if (modo_historia)
            mainMenuScreen.GoToStoryModeScreen();
        else
            mainMenuScreen.GoToVersusModeScreen();
    }

    public void setModoHistoria(bool m)
    {
        modo_historia = m;
    }

    public void EnableMainMenu()
    {
        mainMenu.SetActive(true);
    }
}
