/*
 * Drives one shop row for a combo move. At wake it finds its child image and buttons by name,
 * picks a punch or kick sprite from ComboMovesManager, and enables each buy button only if the
 * player can afford it. The Set methods switch among locked, unlocked and equipped looks by
 * toggling which buttons are shown. Each click handler forwards comboMoveIndex to UltimateManager,
 * then changes the look and plays a sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComboMoveItem : MonoBehaviour {

	/// <summary>
	/// Index into ComboMovesManager's punch/kick table and the key passed to every UltimateManager
	/// call; Awake already reads it, so it must be set before then.
	/// </summary>
	public int comboMoveIndex; 
	public Sprite punch;
	public Sprite kick;

	private Image buttonImage;
	private Button buttonView;
	private Button buttonBuyGold;
	private Button buttonBuyPlutonium;
	private Button buttonEquip;
	private Button buttonUnequip;

	private Color lightenColor = Color.white;
	private Color darkenColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);


	/// <summary>
	/// Components are captured first because the two update steps after it read the cached image
	/// and buttons.
	/// </summary>
	private void Awake () {
		CaptureComponents ();
		UpdateButtonImage ();
		UpdateButtonStates ();
	}

	/// <summary>
	/// Re-checks affordability each time the row is shown, since the static gold and plutonium
	/// totals can change while it is hidden.
	/// </summary>
	private void OnEnable () {
		UpdateButtonStates ();
	}


	/// <summary>
	/// Child names must match exactly; a missing child makes FindChild return null, and the
	/// GetComponent call on it then throws.
	/// </summary>
	public void CaptureComponents () {
		buttonImage			= this.transform.FindChild ("Image").GetComponent<Image>();
		buttonView			= this.transform.FindChild ("ButtonView").GetComponent<Button>();
		buttonBuyGold		= this.transform.FindChild ("ButtonBuyGold").GetComponent<Button>();
		buttonBuyPlutonium	= this.transform.FindChild ("ButtonBuyPlutonium").GetComponent<Button>();
		buttonEquip			= this.transform.FindChild ("ButtonEquip").GetComponent<Button>();
		buttonUnequip		= this.transform.FindChild ("ButtonUnequip").GetComponent<Button>();
	}

	private void UpdateButtonImage () {
		if (Singleton<ComboMovesManager>.Instance.IsPunch (comboMoveIndex)) {
			buttonImage.sprite = punch;
		} else if (Singleton<ComboMovesManager>.Instance.IsKick (comboMoveIndex)) {
			buttonImage.sprite = kick;
		} else {
			Debug.LogError ("Wrong move punch/kick state");
			buttonImage.sprite = null;
		}
	}

	/// <summary>
	/// Locked and unlocked both use the dimmed color; they differ only in showing the buy buttons
	/// versus the equip button.
	/// </summary>
	public void SetAsLocked () {
		buttonImage.color = darkenColor;
		buttonBuyGold.gameObject.SetActive (true);
		buttonBuyPlutonium.gameObject.SetActive (true);
		buttonEquip.gameObject.SetActive (false);
		buttonUnequip.gameObject.SetActive (false);
	}

	public void SetAsUnlocked () {
		buttonImage.color = darkenColor;
		buttonBuyGold.gameObject.SetActive (false);
		buttonBuyPlutonium.gameObject.SetActive (false);
		buttonEquip.gameObject.SetActive (true);
		buttonUnequip.gameObject.SetActive (false);
	}

	/// <summary>
	/// Only the equipped state shows the image at full color.
	/// </summary>
	public void SetAsEquiped () {
		buttonImage.color = lightenColor;
		buttonBuyGold.gameObject.SetActive (false);
		buttonBuyPlutonium.gameObject.SetActive (false);
		buttonEquip.gameObject.SetActive (false);
		buttonUnequip.gameObject.SetActive (true);
	}

	public void SetAsUnequiped () {
		SetAsUnlocked ();
	}

	public void OnViewClick () {
		Singleton<UltimateManager>.Instance.ShowPreview (comboMoveIndex);
		PlayButtonSound ();
	}

	/// <summary>
	/// The row switches to the unlocked look as soon as the purchase call returns.
	/// </summary>
	public void OnBuyGoldClick () {
		Singleton<UltimateManager>.Instance.BuyGold (comboMoveIndex);
		SetAsUnlocked ();
		PlayBuyButtonSound ();
	}

	public void OnBuyPlutoniumClick () {
		Singleton<UltimateManager>.Instance.BuyPlutonium (comboMoveIndex);
		SetAsUnlocked ();
		PlayBuyButtonSound ();
	}

	public void OnEquipClick () {
		Singleton<UltimateManager>.Instance.Equip (comboMoveIndex);
		SetAsEquiped ();
		PlayButtonSound ();
	}

	public void OnUnequipClick () {
		Singleton<UltimateManager>.Instance.Unequip (comboMoveIndex);
		SetAsUnequiped ();
		PlayButtonSound ();
	}

	public void SetComboName (string comboName) {
		this.transform.FindChild ("Name").GetComponent<Text>().text = comboName;
	}


	/// <summary>
	/// Gold needs at least goldCost and plutonium at least plutoniumCost. These thresholds only gate the buttons
	/// and are not charged here.
	/// </summary>
	public void UpdateButtonStates () {
		buttonBuyGold.interactable = (ResourcesManager.Gold >= UltimateManager.goldCost);
		buttonBuyPlutonium.interactable = (ResourcesManager.Plutonium >= UltimateManager.plutoniumCost);
	} 



	/// <summary>
	/// Uses the first AudioSource on this object for ordinary clicks; PlayBuyButtonSound uses the
	/// second, so the object needs at least two.
	/// </summary>
	private void PlayButtonSound () {
		AudioSource audio = GetComponents<AudioSource>()[0];
		audio.Play ();
	}

	private void PlayBuyButtonSound () {
		AudioSource audio = GetComponents<AudioSource>()[1];
		audio.Play ();
	}
}
