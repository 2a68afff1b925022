/*
 * Shows the plutonium amount in resourceText. Start subscribes to changes and paints the current
 * value immediately, and OnDestroy unsubscribes from the static event.
 */
using UnityEngine;

public class PlutoChangeHandler1 : PropertyChangeHandler
{
    void Start()
    {
        ResourcesManager.OnPlutoniumChange += HandlePlutoniumChange;
        HandlePlutoniumChange(ResourcesManager.Plutonium);
    }

    void HandlePlutoniumChange(int newAmount)
    {
        resourceText.text = string.Empty + newAmount;
    }

    void OnDestroy()
    {
        ResourcesManager.OnPlutoniumChange -= HandlePlutoniumChange;
    }
}
