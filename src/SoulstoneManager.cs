using UnityEngine;

/// <summary>
/// Empty component; only its attachment has effect.
/// </summary>
public class SoulstoneManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
