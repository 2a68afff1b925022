using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Runs a character's combo-move screen. On Awake it takes the ComboMoveItem children of its grid
/// and names each one. On enable, purchase or equip, it refreshes every item from the character
/// chosen by cardReference. Moves are bought with gold or plutonium at fixed costs, and a character
/// has one kick slot and one punch slot.
/// </summary>
public class UltimateManager : Singleton<UltimateManager> {

	public static readonly int plutoniumCost = 3;
	public static readonly int goldCost = 1000;

	// lista de ids de nombres en el csv de los comboMoves
	public int[] comboNameStringIds;
	public Card cardReference;
	public AnimatorOverrideController[] charAnimators;
	Animator instantiatedCharacter;

	List<ComboMoveItem> comboMoveItems;

	public void Awake () {

		comboMoveItems = new List<ComboMoveItem>();

		// Child i takes comboNameStringIds[i], so the array must be at least as long as the grid's
		// child count.
		Transform items = transform.FindChild("ScrollView/Grid");
		for (int i = 0; i < items.childCount; i++) {
			ComboMoveItem item = items.GetChild(i).GetComponent<ComboMoveItem>();
			item.SetComboName(Multilenguaje.Instance.getTraduccion(comboNameStringIds[i]));
			comboMoveItems.Add(item);
		}
	}

	void OnEnable () {
		UpdateComboMoveItems();
	}

	public void UpdateComboMoveItems () {
		// actualiza el estado de los items. si se desbloquean, si se equipan...

		Character character = CharacterManager.Instance.FindCharacter(cardReference.indice);
		for (int i = 0; i < comboMoveItems.Count; i++) {
			ComboMoveItem item = comboMoveItems[i];
			item.CaptureComponents();
			// Unlock state is read by list position i, while the equip check compares the item's
			// own comboMoveIndex with both slots.
			if (character.unlockedMoves[i]) {
				item.SetAsUnlocked();
				if (character.equippedKickMove == item.comboMoveIndex || character.equippedPunchMove == item.comboMoveIndex) {
					item.SetAsEquiped();
				} else {
					item.SetAsUnequiped();
				}
			} else {
				item.SetAsLocked();
			}
			item.UpdateButtonStates();
		}
	}

	public void ShowPreview (int id) {
		// Looks the model up by a fixed scene path, resets its rotation and position, and faces it
		// -45 degrees; id 3 fires trigger "anim03".
		instantiatedCharacter = GameObject.Find("CanvasGroup/Canvas/CreditsScreen(Clone)/VistaDetallada").GetComponent<VistaDetallada>().modelo3D.GetComponent<Animator>();
		instantiatedCharacter.transform.localRotation = Quaternion.identity;
		instantiatedCharacter.transform.Rotate(0f,-45f,0f);

		instantiatedCharacter.transform.localPosition = Vector3.zero;

		instantiatedCharacter.SetTrigger("anim0" + id);

		print("preview llamada");
	}

	public void BuyGold (int id) {
		print("Buy G " + id);

		Character character = CharacterManager.Instance.FindCharacter(cardReference.indice);
		// Unlocks move id and takes 1000 gold, then refreshes the items.
		character.unlockedMoves[id] = true;
		ResourcesManager.Gold -= UltimateManager.goldCost;

		UpdateComboMoveItems();
	}

	public void BuyPlutonium (int id) {
		print("Buy P " + id);

		Character character = CharacterManager.Instance.FindCharacter(cardReference.indice);
		// Unlocks move id and takes 3 plutonium, then refreshes the items.
		character.unlockedMoves[id] = true;

		ResourcesManager.Plutonium -= UltimateManager.plutoniumCost;
		
		UpdateComboMoveItems();
	}

	public void Equip (int comboMoveIndex) {

		Character character = CharacterManager.Instance.FindCharacter(cardReference.indice);

		// A move counted as neither kick nor punch changes no slot; otherwise it replaces whatever
		// filled that slot.
		if (ComboMovesManager.Instance.IsKick(comboMoveIndex)) {
			character.equippedKickMove = comboMoveIndex;
		} else if (ComboMovesManager.Instance.IsPunch(comboMoveIndex)) {
			character.equippedPunchMove = comboMoveIndex;
		}

		UpdateComboMoveItems();
	}

	public void Unequip (int comboMoveIndex) {

		Character character = CharacterManager.Instance.FindCharacter(cardReference.indice);

		if (ComboMovesManager.Instance.IsKick(comboMoveIndex)) {
			// -1 marks an empty slot; the slot is cleared whichever move it held.
			character.equippedKickMove = -1;
		} else if (ComboMovesManager.Instance.IsPunch(comboMoveIndex)) {
			character.equippedPunchMove = -1;
		}

		UpdateComboMoveItems();
	}
}
