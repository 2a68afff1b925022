/*
 * Builds the row of three daily-event reward cards and labels them. With about 80% chance, when
 * some characters are still locked, one random slot becomes a card for a random locked character,
 * whose portrait is downloaded in the background. Each other slot gets a random plutonium, gold or
 * XP card with a weighted prize. It also gives DECardBehavior the end panel through a static
 * field.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;



public class DECardGenerator : MonoBehaviour 
{
	public Sprite heroCard;
	public Sprite villainCard;
	private Sprite downloadedPortraitSprite;
	private GameObject characterCard;
	
	GameObject[] cards = new GameObject[4];
	GameObject[] chosenCard = new GameObject[4];
	/// <summary>
	/// X offset of the next card; each placement adds 350, so the three cards sit at -350, 0 and
	/// 350.
	/// </summary>
	int incrementalX = -350;

	public GameObject videoPanel;
	public GameObject endOfCardsPanel;
	private GameObject loadingPanel;

	/// <summary>
	/// Static, so it keeps its last value across draws in which no character is chosen;
	/// HandleDownloadedCardPortrait reads it.
	/// </summary>
	public static int characterToUnlock = 0;
	public static bool onceController;

	private void Start()
	{
		CardGenerator();

		DECardBehavior.endOfCardsPanel = endOfCardsPanel;

		Singleton<FenbeTec.AdsManager>.Instance.HideBanner();
	}

	void CardGenerator()
	{

		cards[0] = Resources.Load("CardHero") as GameObject;
		cards[1] = Resources.Load("CardPlutonium") as GameObject;
		cards[2] = Resources.Load("CardGold") as GameObject;
		cards[3] = Resources.Load("CardXP") as GameObject;

		int chr = -1;
		// Random.value above 0.2 happens about 80% of the time; chr then becomes a slot from 0 to
		// 2, since the int Range excludes its upper bound. When this branch is skipped, chr stays
		// -1 and no slot matches.
		if (UnityEngine.Random.value > 0.2 && !Singleton<CharacterManager>.Instance.AreAllCharactersUnlocked()) {
			onceController = true;
			chr = UnityEngine.Random.Range(0, 3);
			List<Character> lockedcharacters = Singleton<CharacterManager>.Instance.GetLockedCharacters();
			int lenght = lockedcharacters.Count;
			characterToUnlock = lockedcharacters[UnityEngine.Random.Range(0, lenght)].index;
			StartCoroutine (Singleton<DownloadImage>.Instance.DownloadPortrait (characterToUnlock, HandleDownloadedCardPortrait));
		} else {
			onceController = false;
		}



		for (int i = 0; i < 3; i++)
		{
			if (chr == i && characterToUnlock != -1)
			{
				chosenCard[i] = Instantiate(cards[0]);
				chosenCard[i].transform.parent = transform;
				chosenCard[i].transform.localPosition = new Vector3(incrementalX, 0, 0);
				incrementalX = incrementalX + 350;
				
				characterCard = chosenCard[i];
				chosenCard[i].transform.FindChild("FrontCard").GetComponent<Image>().sprite = villainCard;
				chosenCard[i].transform.FindChild("FrontCard/bgName/txtName").GetComponent<Text>().color = new Color(1f,0.74f,0.74f);
				chosenCard[i].transform.FindChild("FrontCard/bgName/txtName").GetComponent<Text>().text = Singleton<CharacterManager>.Instance.characters[characterToUnlock].name;
				chosenCard[i].transform.FindChild("FrontCard/bgName/txtName").GetComponent<Text>().enabled = true;
				// The character card carries the character's index instead of an amount, and
				// DECardBehavior passes it to UnlockCharacter.
				chosenCard[i].GetComponent<DECardBehavior>().dragonSoulsForCard = characterToUnlock;
            }
			else
			{
				// Range(1,4) yields 1, 2 or 3, so these slots get only plutonium, gold or XP
				// cards.
				chosenCard[i] = Instantiate(cards[UnityEngine.Random.Range(1,4)]);
				chosenCard[i].transform.parent = transform;
				chosenCard[i].transform.localPosition = new Vector3(incrementalX, 0, 0);
				incrementalX = incrementalX + 350;

				int prizeLevel = RandomPrizeLevel();
				int prizeAmount = prizeLevel;

				// Gold is scaled by 100, so a level 3 prize reads "+300" on a gold card and "+3"
				// on the others.
				if (chosenCard[i].tag == "GoldCard") {
					prizeAmount *= 100;
				}
		
				Text text = chosenCard[i].transform.FindChild("FrontCard/bgName/txtName").GetComponent<Text>();
				// The label text is applied first so that the amount can be prefixed to it.
				text.GetComponent<getTextFromDic>().AplyText();
				string originaltext = text.text;
				text.text = "+" + prizeAmount + " " + text.text;
				chosenCard[i].GetComponent<DECardBehavior>().dragonSoulsForCard = prizeAmount;
            }
		}
	}

	/// <summary>
	/// A result code of 0 loads the portrait from disk, wraps it in a sprite with a centered pivot,
	/// and shows it on the character card stored by CardGenerator; other codes only print.
	/// </summary>
	public void HandleDownloadedCardPortrait (int resultCode) {
		if (resultCode == 0) {
			Texture2D texture = Singleton<DownloadImage>.Instance.LoadBigPortraitFromDisk (characterToUnlock);
			downloadedPortraitSprite = Sprite.Create (texture, new Rect (0, 0, texture.width,  texture.height), new Vector2 (0.5f, 0.5f));
			Image imageToFill = characterCard.transform.FindChild ("FrontCard/Mask/Illustration").GetComponent<Image> ();
			imageToFill.sprite = downloadedPortraitSprite;
			imageToFill.enabled = true;
		} else {
			print ("download error");
		}
	}

	/// <summary>
	/// Fifteen entries make the odds 5/15 for 1, 4/15 for 2, 3/15 for 3, 2/15 for 4 and 1/15 for 5.
	/// </summary>
	private int RandomPrizeLevel () {
		List<int> levels = new List<int> ();
		levels.Add (5);
		levels.Add (4);
		levels.Add (4);
		levels.Add (3);
		levels.Add (3);
		levels.Add (3);
		levels.Add (2);
		levels.Add (2);
		levels.Add (2);
		levels.Add (2);
		levels.Add (1);
		levels.Add (1);
		levels.Add (1);
		levels.Add (1);
		levels.Add (1);

		return levels[UnityEngine.Random.Range (0, levels.Count)];
	}


	/// <summary>
	/// Showing instantiates the panel under the object named Canvas at double scale with its
	/// first-load text hidden; hiding destroys the stored instance.
	/// </summary>
	public void ShowLoadingPanel (bool show) {
		if (show) {
			loadingPanel = Instantiate (Resources.Load ("LoadingPanel")) as GameObject;
			loadingPanel.transform.SetParent (GameObject.Find ("Canvas").transform);
			loadingPanel.transform.localRotation = Quaternion.identity;
			loadingPanel.transform.localPosition = Vector3.zero;
			loadingPanel.transform.localScale = new Vector3 (2, 2, 2);
			loadingPanel.transform.FindChild ("FirstLoadText").gameObject.SetActive(false);

		} else {
			Destroy (loadingPanel);
		}
	}

	public void OnBackToMainMenuClick () {
		Singleton<GlobalVariables>.Instance.GoToMainMenu ();
	}

	public void HandleGameSaved (int resultCode) {
		ShowLoadingPanel (false);
		Singleton<GlobalVariables>.Instance.GoToMainMenu ();
	}
}
