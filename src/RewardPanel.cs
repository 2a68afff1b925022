/*
 * Fills a reward popup from a RewardInfo: the title, the unlocked character's portrait, and the
 * plutonium, gold, XP and energy amounts. Each amount of zero hides its entry, and a character
 * value of -1 hides the portrait. Child references are found by path under Frame and RewardsGrid.
 * Clicking OK calls the optional OnOkButtonClick callback, then destroys the panel, and OnDestroy
 * clears the callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardPanel : MonoBehaviour {

	#region Public members
	public delegate void OkButtonClickAction();
	public OkButtonClickAction OnOkButtonClick;

	#endregion

	#region Private members

	Text title;
	RectTransform plutonium;
	RectTransform gold;
	RectTransform xp;
	RectTransform character;
	RectTransform energy;

	#endregion
	#region Unity Methods
	void Awake () {
		CaptureComponents();
	}

	#endregion

	public void SetRewardData(RewardInfo reward)
	{
		// Capturing again here sets the references even when this is called before Awake has run.
		CaptureComponents();
		title.text = reward.title;
		if (reward.unlockedCharacter != -1)
		{
			// unlockedCharacter is an index into CharacterManager's characters, with -1 meaning no
			// character.
			Sprite charPortrait = CharacterManager.Instance.characters[reward.unlockedCharacter].Portraits;
			character.GetComponentInChildren<Image>().sprite = charPortrait;
		}
		else
		{
			character.gameObject.SetActive(false);
		}
		
		if (reward.plutonium != 0)
			plutonium.GetComponentInChildren<Text>().text = string.Empty + reward.plutonium;
		else
			plutonium.gameObject.SetActive(false);
		
		if (reward.gold != 0)
			gold.GetComponentInChildren<Text>().text = string.Empty + reward.gold;
		else
			gold.gameObject.SetActive(false);
		
		if (reward.xp != 0)
			xp.GetComponentInChildren<Text>().text = string.Empty + reward.xp;
		else
			xp.gameObject.SetActive(false);

		if (reward.energy != 0)
			energy.GetComponentInChildren<Text>().text = string.Empty + reward.energy;
		else
			energy.gameObject.SetActive(false);
	}

	void CaptureComponents()
	{
		title = transform.FindChild("Frame/Title").GetComponent<Text>();
		Transform gridTransform = transform.FindChild("Frame/RewardsGrid");
		plutonium = (RectTransform) gridTransform.FindChild("Plutonium");
		gold = (RectTransform) gridTransform.FindChild("Gold");
		xp = (RectTransform) gridTransform.FindChild("XP");
		character = (RectTransform) gridTransform.FindChild("Character");
		energy = (RectTransform) gridTransform.FindChild("Energy");
	}

	public void OnClick()
	{
		// The callback runs before Destroy, while the panel still exists.
		if (OnOkButtonClick != null) OnOkButtonClick();
		Destroy(gameObject);
	}

	void OnDestroy()
	{
		OnOkButtonClick = null;
	}
}
