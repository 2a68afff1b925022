using UnityEngine;

/// <summary>
/// The showcase's detail view. It sits on CreditsScreen(Clone)/VistaDetallada, beside the detail
/// panel PanelDetalleCarta.
/// </summary>
public class VistaDetallada : Singleton<VistaDetallada> {

	public GameObject ParticleParent;
	public GameObject modelo3D;

	/// <summary>
	/// The big card (PanelDetalleCarta/UpgradesPanel/ImagenGrande, UltimateManager's cardReference)
	/// takes the chosen index; reopening the panel rebuilds what reads it on enable (the card, the
	/// name, the combo items, with the upgrades tab first), and the screen shows the levels.
	/// </summary>
	public void mostrarVistaDetallada (Card c) {
		GameObject panel = transform.parent.FindChild ("PanelDetalleCarta").gameObject;
		panel.transform.FindChild ("UpgradesPanel/ImagenGrande").GetComponent<Card> ().indice = c.indice;
		panel.SetActive (false);
		panel.SetActive (true);
		FindObjectOfType<CreditsScreen> ().ShowCharacter (c.indice);
	}
}
