/*
 * Keeps resourceText showing plutonium. Start subscribes to changes and shows the current amount
 * at once, and OnDestroy removes the handler from the static event.
 */
using UnityEngine;

public class PlutoChangeHandler : PropertyChangeHandler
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
