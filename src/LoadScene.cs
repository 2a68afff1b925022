using UnityEngine;

/// <summary>
/// Script que carga una scena.
/// 
/// Tiene dos modos el automatico que cargara siempre al arrancar. El mode manual
/// o OnClick que cargara una scene cuando se de click a un GameObject con Box collider
/// attached.
/// </summary>
public class LoadScene : MonoBehaviour
{

    /// <summary>
    /// Modo de la carga de la scene.
    /// </summary>
    [Header("Modo")]
    public Modo modo;

    /// <summary>
    /// Scene que se cargara.
    /// </summary>
    [Header("Escena a cargar:")]
    public Database.Escenas Escena;

    /// <summary>
    /// Tiempo de espera antes de cargar la scene.
    /// </summary>
    [Header("Tiempo de espera")]
    [Range(0f, 3f)]
    public float delay;

    /// <summary>
    /// OnPress is sent by the UI input system, not Unity; the delay runs through Invoke.
    /// </summary>
    private void OnPress(bool isPressed)
    {
        if (isPressed && modo == Modo.OnClick)
        {
            // Invoke uses scaled time, so with timeScale 0 the load never fires.
            Invoke("load_scene", delay);
        }
    }

    void Start()
    {
        if (modo == Modo.Automatico)
        {
            Invoke("load_scene", delay);
        }
    }

    /// <summary>
    /// Este metodo es el encargado de realizar la carga de la scene.
    /// </summary>
    private void load_scene()
    {
        // The enum member name must exactly match a scene name in the build settings.
        Application.LoadLevel(Escena.ToString());
    }

    public enum Modo
    {
        Automatico,
        OnClick,
    }
}
