using UnityEngine;

/// <summary>
/// Slides the object left at velocity units per second, independent of frame rate.
/// </summary>
public class MovingLeft : MonoBehaviour {

    public float velocity;

    // Update is called once per frame
    void Update () {

        Vector3 pos = transform.localPosition;
        pos.x -= velocity * Time.deltaTime;
        transform.localPosition = pos;
    }
}
