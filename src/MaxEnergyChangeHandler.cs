/*
 * Keeps resourceText showing the maximum energy. Start subscribes to changes and shows the current
 * value at once, and OnDestroy removes the handler from the static event.
 */
using UnityEngine;


public class MaxEnergyChangeHandler : PropertyChangeHandler
{
    private void Start()
    {
        ResourcesManager.OnMaxEnergyChange += HandleMaxEnergyChange;
        HandleMaxEnergyChange(ResourcesManager.MaxEnergy);
    }

    private void HandleMaxEnergyChange(int newAmount)
    {
        resourceText.text = string.Empty + newAmount;
    }

    private void OnDestroy()
    {
        ResourcesManager.OnMaxEnergyChange -= HandleMaxEnergyChange;
    }
}
