using UnityEngine;

/// <summary>
/// Script que evita que se destruya el GameObject en el que esta adjunto, cuando hay un cambio de 
/// Escena.
/// </summary>
public class DontDestroyOnLoad : MonoBehaviour
{

    void Awake()
    {
        // Keeps this object across scene loads; a second copy in a reloaded scene is not
        // prevented.
        DontDestroyOnLoad(gameObject);
    }
}
