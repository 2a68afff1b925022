/*
 * Keeps the inherited resourceText showing the current energy. It subscribes to the energy-change
 * event, draws the current value once in Start, and unsubscribes when destroyed.
 */
using UnityEngine;

public class EnergyChangeHandler : PropertyChangeHandler
{
    void Start(){
        ResourcesManager.OnEnergyChange += HandleEnergyChange;
        
        HandleEnergyChange(ResourcesManager.Energy);
    }
    private void HandleEnergyChange(int newAmount){
        resourceText.text = string.Empty + newAmount;
    }
    private void OnDestroy(){
        ResourcesManager.OnEnergyChange -= HandleEnergyChange;
    }
}
