/*
 * Shows a character's attack, defense and velocity levels as numbers with icons. Each property
 * setter stores its level and redraws all three rows. The panel can be filled from a Character,
 * from a CharacterAttributes value, or one level at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttributesMiniPanel : MonoBehaviour
{
	public Text attackLevelText;
	public Text defenseLevelText;
	public Text velocityLevelText;

	public Image attackLevelIcon;
	public Image defenseLevelIcon;
	public Image velocityLevelIcon;

	int attackLevel;
	int defenseLevel;
	int velocityLevel;

	Color maxLevelColor = new Color(1.0f, 0.9f, 0.3f);

	public int AttackLevel {
		get {
			return attackLevel;
		}
		set {
			attackLevel = value;

			UpdateValues();
		}
	}

	public int DefenseLevel {
		get {
			return defenseLevel;
		}
		set {
			defenseLevel = value;

			UpdateValues();
		}
	}

	public int VelocityLevel {
		get {
			return velocityLevel;
		}
		set {
			velocityLevel = value;

			UpdateValues();
		}
	}

	void UpdateValues ()
	{
		attackLevelText.text = "" + attackLevel;
		// A level of 5 or above draws both text and icon in the gold max-level color. Lower levels
		// are set back to white, so a reused panel drops any earlier coloring.
		if(attackLevel >= 5) {
			attackLevelText.color = maxLevelColor;
			attackLevelIcon.color = maxLevelColor;
		} else {
			attackLevelText.color = Color.white;
			attackLevelIcon.color = Color.white;
		}

		defenseLevelText.text = "" + defenseLevel;
		if(defenseLevel >= 5) {
			defenseLevelText.color = maxLevelColor;
			defenseLevelIcon.color = maxLevelColor;
		} else {
			defenseLevelText.color = Color.white;
			defenseLevelIcon.color = Color.white;
		}

		velocityLevelText.text = "" + velocityLevel;
		if(velocityLevel >= 5) {
			velocityLevelText.color = maxLevelColor;
			velocityLevelIcon.color = maxLevelColor;
		} else {
			velocityLevelText.color = Color.white;
			velocityLevelIcon.color = Color.white;
		}
	}

	public void SetAttributesFromCharacter (Character character)
	{
		AttackLevel = character.attackLevel;
		DefenseLevel = character.defenseLevel;
		VelocityLevel = character.velocityLevel;
	}
	
	public void SetAttributes (CharacterAttributes characterAttributes)
	{
		// Three setters mean three redraws within this call; only the last one shows all three new
		// values.
		AttackLevel = characterAttributes.attackLevel;
		DefenseLevel = characterAttributes.defenseLevel;
		VelocityLevel = characterAttributes.velocityLevel;
	}
}
