using UnityEngine;

public class SoundManager : CSingleton<SoundManager>
{
    public enum Sounds
    {
        Click,
    }
    /// <summary>
    /// Sonido que se reproduce al hacer un click
    /// </summary>
    public AudioClip Click;

    /// <summary>
    /// Unmapped values return null; callers check for it.
    /// </summary>
    public AudioClip getSound(Sounds s)
    {
        switch (s)
        {
            case SoundManager.Sounds.Click:
                return Click;
            default:
                break;
        }
        return null;
    }
}
