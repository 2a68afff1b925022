using UnityEngine;

/// <summary>
/// Esta clase la usaremos para guardar todos los valores que le especificaremos
/// </summary>
public class Database : CSingleton<Database>
{
    /// <summary>
    /// Esta llave es la que se usara para guardar si es la primera vez que corre o no el juego.
    /// </summary>
    public const string KEY_FIRST_RUN = "FIRST_RUN";
    public const string KEY_CHAMPION_LEVEL = "CHAMPION_LEVEL_";
    public const string KEY_TUTORIAL_SOULSTONES = "TUTORIAL_SOULSTONES";
    /// <summary>
    /// PlayerPrefs key; 0 or unset means the rate prompt may still show.
    /// </summary>
    public const string KEY_RATEME = "RATE_ME";

    /// <summary>
    /// Member names double as scene names in LoadScene.
    /// </summary>
    public enum Escenas
    {
        Start,
        MainMenu,
        SelPersonaje,
        Barrio1,
        Barrio2,
        Barrio3,
        Barrio4,
        Barrio5,
        Callejon,
        Armeria,
        Gimnasio,
        Hospital,
        Templo,
        Premio,
        Prologo,
        TiendaInApp,
        Settings,
        SelMundo,
	}
}
