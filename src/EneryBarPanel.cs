/*
 * Shows current and maximum energy as text and a slider, refreshing on either change event, and
 * may open the energy panel when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class EneryBarPanel : MonoBehaviour {

    private Text energyText;
    private Text maxEnergyText;
    private Slider slider;

    private void Awake()
    {
        energyText = transform.FindChild("EnergyText").GetComponent<Text>();
        maxEnergyText = transform.FindChild("MaxEnergyText").GetComponent<Text>();
        slider = transform.FindChild("EnergySlider").GetComponent<Slider>();
    }

    void Start () {

        ResourcesManager.OnEnergyChange += HandleEnergyChange;
        ResourcesManager.OnMaxEnergyChange += HandleMaxEnergyChange;

        UpdateEnergyValues();
	}

	private void HandleEnergyChange(int newEnergy){
        UpdateEnergyValues();
	}

    private void HandleMaxEnergyChange(int newMaxEnergy)
    {
		UpdateEnergyValues();
    }

    private void UpdateEnergyValues(){
		energyText.text = string.Empty + ResourcesManager.Energy;
        maxEnergyText.text = string.Empty + ResourcesManager.MaxEnergy;

        // The float casts avoid integer division, so 5 of 10 fills half the slider instead of 0.
        slider.value = ((float)ResourcesManager.Energy) / ((float) ResourcesManager.MaxEnergy);
	}

    public void OnClick(){
        print("Energy Bar Panel On Click");
        // Opens the panel only when at least one combat's worth of energy is missing. With a
        // maximum of 10, energy 8 opens it and energy 9 does not.
        if(ResourcesManager.Energy <= ResourcesManager.MaxEnergy - EnergyChecker.combatCost){
            EnergyChecker.Instance.ShowEnergyPanel();
        }
    }

    private void OnDestroy(){
        ResourcesManager.OnEnergyChange -= HandleEnergyChange;
        ResourcesManager.OnMaxEnergyChange -= HandleMaxEnergyChange;
    }
}
