/*
 * On click, deactivates the scene's WorldStoryManager object, then destroys this button's object.
 */
using UnityEngine;

public class CloseOnClickForWorldStoryManager : MonoBehaviour
{
    public void OnClick()
    {
        ((WorldStoryManager)FindObjectOfType(typeof(WorldStoryManager))).gameObject.SetActive(false);
        Destroy(this.gameObject);
    }
}
