/*
 * Drives one upgrade row of the credits screen for a single attribute. Awake finds the row's child
 * widgets by name and subscribes to the CreditsScreen's level-change event. Each event passes all
 * three levels; the row picks its own and redraws the level text, cost, icons and upgrade button.
 * The button ends up enabled only when XP covers the cost and the level is below the cap unlocked
 * by completed worlds.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttributeChangeHandler : MonoBehaviour
{
	public AttributeType attributeType;

	private CreditsScreen creditsScreen;

	private Text attributeText;
	private Text costText;
	private Text completeMoreText;
	private Image attributeIcon;
	private Image xpIcon;
	private Button upgradeButton;

	private Color maxLevelColor = new Color(1.0f, 0.9f, 0.3f);

	public enum AttributeType
	{
		Attack=0, Defense=1, Velocity=2
	}

	void Awake ()
	{
		attributeText = transform.FindChild("Level").GetComponent<Text>();
		costText = transform.FindChild("Requirement").GetComponent<Text>();
		completeMoreText = transform.FindChild("Complete More Text").GetComponent<Text>();
		attributeIcon = transform.FindChild("Icon").GetComponent<Image>();
		xpIcon = transform.FindChild("XP Icon").GetComponent<Image>();
		upgradeButton = transform.FindChild("Upgrade").GetComponent<Button>();

		// A CreditsScreen must already exist when this awakes, or the subscription below throws.
		creditsScreen = FindObjectOfType (typeof (CreditsScreen)) as CreditsScreen;
		creditsScreen.OnCurrentAttributesLevelChange += HandleAttributeChange;
	}

	void HandleAttributeChange (int newAttack, int newDefense, int newVelocity)
	{
		int newAttributeLevel = -1;
		switch(attributeType)
		{
			case AttributeType.Attack:
				newAttributeLevel = newAttack;
				break;
			case AttributeType.Defense:
				newAttributeLevel = newDefense;
				break;
			case AttributeType.Velocity:
				newAttributeLevel = newVelocity;
				break;
		}

		attributeText.text = "" + newAttributeLevel;

		int cost = creditsScreen.CalculateAttributeCost(newAttributeLevel);

		if(newAttributeLevel != creditsScreen.MaxAttributeLevel)
		{
			costText.text = "" + cost;
			attributeText.color = Color.white;
			attributeIcon.color = Color.white;

			if(newAttributeLevel != CalculateMaxAllowedLevel()) {
				costText.gameObject.SetActive(true);
				xpIcon.gameObject.SetActive(true);
				upgradeButton.interactable = true;
				completeMoreText.gameObject.SetActive(false);
			} else {
				costText.gameObject.SetActive(false);
				xpIcon.gameObject.SetActive(false);
				upgradeButton.interactable = true;
				completeMoreText.gameObject.SetActive(true);
			}
		}
		else
		{
			attributeText.color = maxLevelColor;
			attributeIcon.color = maxLevelColor;

			costText.gameObject.SetActive(false);
			xpIcon.gameObject.SetActive(false);
			upgradeButton.interactable = false;
			completeMoreText.gameObject.SetActive(false);
		}

		// This check overrides every interactable value set in the branches above.
		if(ResourcesManager.XP >= cost && CalculateMaxAllowedLevel() != newAttributeLevel)
		{
			upgradeButton.interactable = true;
		}
		else
		{
			upgradeButton.interactable = false;
		}
	}

	int CalculateMaxAllowedLevel ()
	{
		// Integer division: 7 completed worlds give 7 / 3 + 1 = 3. Fifteen or more worlds would
		// give 6 or above, and the result is capped at 5.
		int maxLevel = UFE.completedWorlds / 3 + 1;
		
		if (maxLevel > 5) {
			maxLevel = 5;
		}

		return maxLevel;
	}

	void OnDestroy ()
	{
		// Unsubscribing stops the screen from calling into this destroyed row.
		if(creditsScreen != null)
		{
			creditsScreen.OnCurrentAttributesLevelChange -= HandleAttributeChange;
		}
	}
}
