using UnityEngine;

/// <summary>
/// Runs in edit mode so the follow is visible in the scene view while editing.
/// </summary>
[ExecuteInEditMode]
public class CopyPosition : MonoBehaviour
{
    public Transform toCopy;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // Only copies inside the editor; in a player build nothing moves.
        if (Application.isEditor)
        {
            transform.position = toCopy.position;
        }
    }
}
