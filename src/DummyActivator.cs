using UnityEngine;
using TouchControlsKit;
/// <summary>
/// --- DummyActivator ---
/// Activates calc speed for Trail prefab
/// </summary>
public class DummyActivator : MonoBehaviour
{
    void Start()
    {
        // The flag is static, so it stays true for the rest of the session.
        CalcSpeed.activateTrail = true;
    }
}
