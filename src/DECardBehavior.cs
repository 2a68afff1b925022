/*
 * Handles a click on one reward card. The card's tag picks which resource gets dragonSoulsForCard,
 * or unlocks a character; the player data is then saved and a shared flag blocks further picks.
 * The card's frozen animation then starts, and once GlobalVariables counts three picked cards the
 * end panel appears three seconds later.
 */
using UnityEngine;
using System.Collections;

public class DECardBehavior : MonoBehaviour 
{
	Animator anim;
	bool hitted;
	int cardsClicked;

	GameObject videoPanel;
	public static GameObject endOfCardsPanel;

	public int dragonSoulsForCard = 5;

	void Start()
	{
		anim = GetComponent<Animator>();
		// The animator stays frozen at speed zero until the card is clicked.
		anim.speed = 0f;
	}

	void ChooseNext()
	{
		anim.speed = 0;
		StartCoroutine(Wait());

	}
	
	void OnMouseDown()
	{
		// Any click is ignored while the shared cardClicked flag is set.
		if (!Singleton<GlobalVariables>.Instance.cardClicked)
		{

			// Read Data

			if (tag == "CharacterCard") {
				// For character cards the generator stores the character's index in
				// dragonSoulsForCard, not an amount.
				Singleton<CharacterManager>.Instance.UnlockCharacter(dragonSoulsForCard);
			}

			if (tag == "PlutoniumCard") {

				ResourcesManager.Plutonium += dragonSoulsForCard;
			}

			if (tag == "GoldCard") {
				
				ResourcesManager.Gold += dragonSoulsForCard;
			}

			if (tag == "XPCard") {

				ResourcesManager.XP += dragonSoulsForCard;
			}
			
			// Save Data
			Singleton<PlayerDataManager>.Instance.BuildAndSavePlayerData ();


			Singleton<GlobalVariables>.Instance.cardClicked=true;

			
			// Shows the end panel if you have clicked 3 cards
			cardsClicked = Singleton<GlobalVariables>.Instance.CardCount();
			if (cardsClicked >= 3)
			{
				Invoke("NoMoreCards", 3);
			}

			anim.speed = 1f;
			anim.SetBool("ActivateRotation", true);
			
			if(anim.speed == 0f)
			{
				anim.speed = 1.0f;
			}

			hitted = true;
		}
	}

	void Update()
	{
		// After this card's pick, any left click resumes the animation, for example after
		// ChooseNext paused it.
		if (Input.GetMouseButtonDown(0) && hitted)
		{
			anim.speed = 1f;
		}

	}

	private void NoMoreCards()
	{
		print("Ya has cogido todas las cartas");
		Singleton<GlobalVariables>.Instance.cardClicked = true;
		Singleton<GlobalVariables>.Instance.VideoWatched();
		endOfCardsPanel.SetActive(true);
	}


	/// <summary>
	/// Waits two seconds before asking GlobalVariables to show the video panel.
	/// </summary>
	IEnumerator Wait()
	{
		yield return new WaitForSeconds(2f);
		Singleton<GlobalVariables>.Instance.ShowVideoPanel();
	}
}
