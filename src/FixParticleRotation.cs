/*
 * Sets the particle effect's world rotation to one of two fixed values, chosen by whether this
 * object's local yaw is below 91 degrees.
 */
using UnityEngine;

public class FixParticleRotation : MonoBehaviour {

    public GameObject particleEffect;

    void RotateParticle()
    {
        if (transform.localRotation.eulerAngles.y < 91)
            particleEffect.transform.eulerAngles = new Vector3(0, -90, -90);
        else
            particleEffect.transform.eulerAngles = new Vector3(0, 90, -90);
    }
}
