using UnityEngine;

/// <summary>
/// Este script se usa para reproducir una onda de audio, ya sea estando en OnClick 
/// o automatico con un delay opcional.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class PlaySoundCustom : MonoBehaviour
{

    /// <summary>
    /// Clip de audio que se reproducira.
    /// </summary>
    [Header("Clip a reproducir")]
    public AudioClip clip;

    /// <summary>
    /// Clip que se cogera de un Script de sonidos.
    /// </summary>
    [Header("Si 'clip' esta vacio reproducir...")]
    public SoundManager.Sounds Sonidos;

    /// <summary>
    /// Modo de reproduccion del clip de audio.
    /// </summary>
    [Header("Modo")]
    public Modo modo;

    /// <summary>
    /// Tiempo de espera antes de reproducir el clip de audio.
    /// </summary>
    [Range(0f, 3f)]
    [Header("Tiempo de espera")]
    public float delay;

    /// <summary>
    /// Reproductor de sonido asociado con el GO.
    /// </summary>
    private AudioSource _audioSource;

    private void OnPress(bool isPressed)
    {
        if (isPressed && modo == Modo.OnClick)
        {
            // Delay uses scaled time via Invoke.
            Invoke("play_sound", delay);
        }
    }

    void Start()
    {
        // RequireComponent guarantees the AudioSource is present.
        _audioSource = GetComponent<AudioSource>();
        if (modo == Modo.Automatico)
        {
            Invoke("play_sound", delay);
        }
    }

    /// <summary>
    /// Este metodo se encarga de reproducir el clip de audio asociado o, si es nulo,
    /// el sonido elegido del SoundManager.
    /// </summary>
    private void play_sound()
    {
        // An assigned clip wins; the SoundManager lookup is only the fallback.
        if (clip == null)
        {
            if (SoundManager.instance.getSound(Sonidos) != null)
            {
                _audioSource.PlayOneShot(SoundManager.instance.getSound(Sonidos));
            }
        }
        else
        {
            _audioSource.PlayOneShot(clip);
        }
    }

    public enum Modo
    {
        Automatico,
        OnClick,
    }
}
