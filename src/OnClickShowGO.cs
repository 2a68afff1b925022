using UnityEngine;

/// <summary>
/// Este script se ejecutara al dar click al GameObject que lo tiene adjunto.
/// </summary>
public class OnClickShowGO : MonoBehaviour
{

    /// <summary>
    /// Comportamiento del script.
    /// </summary>
    [Header("Comportamiento")]
    public behaviour Comportamiento;

    /// <summary>
    /// GameObject que se mostrara o se ocultara.
    /// </summary>
    [Header("GO a mostrar")]
    public GameObject toShow;

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Reacts on press down only, not release.
    /// </summary>
    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            switch (Comportamiento)
            {
                case behaviour.Mostrar:
                    toShow.SetActive(true);
                    break;
                case behaviour.Ocultar:
                    toShow.SetActive(false);
                    break;
                case behaviour.MostrarYOcultar:
                    // Toggles from the object's own active flag, ignoring parent state.
                    toShow.SetActive(!toShow.activeSelf);
                    break;
            }

        }
    }

    public enum behaviour
    {
        Mostrar,
        Ocultar,
        MostrarYOcultar,
    }
}
