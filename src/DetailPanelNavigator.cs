/*
 * Switches between the combos and upgrades panels as two tabs, opening on upgrades each time it is
 * enabled. The selected tab's button is scaled to 1.1 and drawn white. The other is reset to scale
 * 1, tinted grey and moved to sibling index 0 so it renders behind.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetailPanelNavigator : MonoBehaviour {

	public RectTransform combosPanel;
	public RectTransform upgradesPanel;

	public Button buttonCombos;
	public Button buttonUpgrades;



	public void OnEnable () {
		ShowUpgrades ();
	}

	public void ShowCombos () {
		combosPanel.gameObject.SetActive(true);
		upgradesPanel.gameObject.SetActive(false);

		buttonCombos.transform.localScale = new Vector3(1.1f, 1.1f, 1.0f);
		buttonCombos.GetComponent<Image>().color = Color.white;

		buttonUpgrades.transform.SetSiblingIndex(0);
		buttonUpgrades.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		buttonUpgrades.GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f);
	}

	public void ShowUpgrades () {
		combosPanel.gameObject.SetActive(false);
		upgradesPanel.gameObject.SetActive(true);

		buttonUpgrades.transform.localScale = new Vector3(1.1f, 1.1f, 1.0f);
		buttonUpgrades.GetComponent<Image>().color = Color.white;

		buttonCombos.transform.SetSiblingIndex(0);
		buttonCombos.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		buttonCombos.GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f);
	}



}
