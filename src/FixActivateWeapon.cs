/*
 * Public methods switch the assigned target object on or off.
 */
using UnityEngine;

public class FixActivateWeapon : MonoBehaviour {
    public GameObject target;
    public void EnableObject()
    {
        target.SetActive(true);
    }

    public void DisableObject()
    {
        target.SetActive(false);
    }

}
