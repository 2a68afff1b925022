using UnityEngine;

/// <summary>
/// The showcase and shop screen. It upgrades the attributes of the character shown in the detail
/// view; the Upgrade button of each attribute row calls UpgradeAttack, UpgradeDefense or
/// UpgradeVelocity.
/// </summary>
public class CreditsScreen : UFEScreen {

	#region Public members
	public delegate void AttributesLevelChangeAction (int attack, int defense, int velocity);
	public event AttributesLevelChangeAction OnCurrentAttributesLevelChange;

	public int MaxAttributeLevel { get { return 5; } }

	#endregion

	#region Private members
	int shownCharacterIndex;

	#endregion

	/// <summary>
	/// XP to go from this level to the next: 3 at level 0, 15 at level 4.
	/// </summary>
	public int CalculateAttributeCost (int level) {
		return 3 * (level + 1);
	}

	/// <summary>
	/// Called by VistaDetallada when it shows a character.
	/// </summary>
	public void ShowCharacter (int characterIndex) {
		shownCharacterIndex = characterIndex;
		RaiseAttributesLevelChange ();
	}

	/// <summary>
	/// No balance or cap check is made here: the row's Upgrade button is only interactable when the
	/// XP is enough and the level is below the cap.
	/// </summary>
	public void UpgradeAttack () {
		Upgrade (ref CharacterManager.Instance.FindCharacter (shownCharacterIndex).attackLevel);
	}

	public void UpgradeDefense () {
		Upgrade (ref CharacterManager.Instance.FindCharacter (shownCharacterIndex).defenseLevel);
	}

	public void UpgradeVelocity () {
		Upgrade (ref CharacterManager.Instance.FindCharacter (shownCharacterIndex).velocityLevel);
	}

	/// <summary>
	/// Spends the XP cost of the shown character's level and raises it.
	/// </summary>
	void Upgrade (ref int level) {
		ResourcesManager.XP -= CalculateAttributeCost (level);
		level++;
		RaiseAttributesLevelChange ();
	}

	void RaiseAttributesLevelChange () {
		Character character = CharacterManager.Instance.FindCharacter (shownCharacterIndex);
		if (OnCurrentAttributesLevelChange != null) {
			OnCurrentAttributesLevelChange (character.attackLevel, character.defenseLevel, character.velocityLevel);
		}
	}
}
