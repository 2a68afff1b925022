/*
 * Runs the first-launch tutorial: phases appear in order, the player picks Earth or alien and good
 * or evil, and three distinct tutorial characters are spawned as large models. Picking one, or
 * all, unlocks them, resets player data to defaults and saves. OnPlayerDataSaved then marks the
 * first run done and loads the next scene, or shows a message panel whose OK retries the save.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/**
 * Para evitar que sobreviva de una escena a otra, hay que destruirlo desde el primer nivel
 */

public class TutorialManager : Singleton<TutorialManager> {

	/// <summary>
	/// Tutorial phase objects, shown one at a time in list order by next.
	/// </summary>
	public List<GameObject> Fases;
	public GameObject PickAHeroPanel;
	public List<Transform> PickPrefabsPositions;
	public List<Character> TutorialHeroes;
	public AudioClip yeah;
	public MessagePanel messagePanelPrefab;

	private List<Animator> tutorialHeroAnimators;

	public bool Earth;
	public bool Good;

	void yeahh(){
		GetComponent<AudioSource>().PlayOneShot(yeah);

	}
	

	public void reloadScene(){
		SceneManager.LoadScene(Application.loadedLevelName);
	}

	public void showTutorial() {
		this.next (false);
	}
	public void next() {
		this.next(false);
	}


	/// <summary>
	/// Activates the first inactive phase. Phases 0 to 2 chain on their own half a second apart;
	/// once index 3 is reached, only next(true) goes on. From all inactive, Fases[0], [1] and [2]
	/// appear, then the chain stops until next(true) shows Fases[3] without scheduling more.
	/// </summary>
	public void next(bool answered) {

		for (int i = 0; i < Fases.Count; i++) {
			if (i > 2 && answered == false) {
				return;
			}
			if (!Fases[i].activeSelf) {
				Fases[i].SetActive(true);
				if(i<3){
					// Invoke by name calls the parameterless overload, which passes false.
					this.Invoke("next",0.5f);
				}

				return;
			}
		}
	}

	/// <summary>
	/// The Earth and Good choices must be set first, since they go to CharacterManager before the
	/// heroes are spawned.
	/// </summary>
	public void showPickAHero() {
		Singleton<CharacterManager>.Instance.pickEarthOrAlienGoodOrEvil(Earth, Good);
		this.instanceHeroes ();
		PickAHeroPanel.SetActive(true);
		Fases[0].SetActive(false);
	}

	public void pickEarth(bool b){
		Earth = b;
	}

	public void pickGood(bool b){
		Good = b;
	}

	public void pickHeroe(int n){
		yeahh ();
		// tutorialHeroAnimators exists only after instanceHeroes, so a pick must come after
		// showPickAHero.
		tutorialHeroAnimators[n].SetTrigger("pick");

		Singleton<CharacterManager>.Instance.UnlockCharacter(TutorialHeroes[n].index);
		Singleton<CharacterManager>.Instance.CheckMissingPortraitsAndDownload();

		// Defaults are reset before the unlock flag is written, so the flag survives into the
		// saved data.
		Singleton<PlayerDataManager>.Instance.SetPlayerDataDefaultValues();
		PlayerDataManager.playerData.isCharacterUnlocked[TutorialHeroes[n].index] = true;
		Singleton<PlayerDataManager>.Instance.SavePlayerData(OnPlayerDataSaved);
	}
	

	/// <summary>
	/// Same as pickHeroe for all three heroes, with a single save at the end.
	/// </summary>
	public void PickAllHeroes(){

		yeahh ();
		Singleton<PlayerDataManager>.Instance.SetPlayerDataDefaultValues();

		for (int i = 0; i < 3; i++) {
			tutorialHeroAnimators[i].SetTrigger("pick");

			Singleton<CharacterManager>.Instance.UnlockCharacter(TutorialHeroes[i].index);

			PlayerDataManager.playerData.isCharacterUnlocked[TutorialHeroes[i].index] = true;
		}
		PerformInitialSave();
	}

	public void instanceHeroes(){


		int charamount = Singleton<CharacterManager>.Instance.tutorialChars.Count;
		// Draws randomly until three distinct characters are held, so tutorialChars needs at least
		// three distinct entries; any entries already in TutorialHeroes count toward the three.
		while (TutorialHeroes.Count!=3) {

			Character auxc = Singleton<CharacterManager>.Instance.tutorialChars[Random.Range(0, charamount)];

			if(!TutorialHeroes.Contains(auxc)){
				TutorialHeroes.Add(auxc);
			}
		}
		tutorialHeroAnimators = new List<Animator>();
		for (int i = 0; i < 3; i++) {
			// Hero i is spawned at PickPrefabsPositions[i], with hitboxes off and scale 3, and its
			// animator is kept at the same index for the pick triggers.
			GameObject aux = UnityEngine.Object.Instantiate (TutorialHeroes[i].Prefab, PickPrefabsPositions[i].position, PickPrefabsPositions [i].rotation);
			aux.GetComponent<HitBoxesScript>().enabled = false;
			aux.transform.localScale = new Vector3(3,3,3);
			tutorialHeroAnimators.Add(aux.GetComponent<Animator>());
		}
	}


	public void OnPlayerDataSaved (int resultCode) {
		print("TutorialManager.OnPlayerDataSaved");
		// Success updates the game from the saved data and sets FIRST_RUN to "no" before leaving
		// the scene.
		if (resultCode == PlayerDataManager.ResultCodeOk) {
			print("TutorialManager.OnPlayerDataSaved OK");
			
			Singleton<PlayerDataManager>.Instance.UpdateGameWithPlayerData();

			PlayerPrefs.SetString("FIRST_RUN", "no");
			print("escribimos key first run");

			StartCoroutine(loadNextLevel());
		} else {
			print("TutorialManager.OnPlayerDataSaved ERROR");

			ShowWrongSaveMessagePanel("There was a problem saving player data. Try again");
		}
	}

	IEnumerator loadNextLevel () {
		Singleton<CharacterManager>.Instance.CheckMissingPortraitsAndDownload();
		// Gives the portrait download started above 1.5 seconds before the scene changes.
		yield return new WaitForSeconds(1.5f);
		SceneManager.LoadScene("LoadingAsync");
	}

	public void ShowWrongSaveMessagePanel (string message) {
		DebugPanel.Log("ShowMessagePanel");

		// hide heroes to be sure player cannot interact with them
		for (int i = 0; i < 3; i++) {
			// Expects three animators, so instanceHeroes must have run.
			tutorialHeroAnimators[i].gameObject.SetActive(false);
		}

		Canvas canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
		MessagePanel messagePanel = Instantiate<MessagePanel>(messagePanelPrefab);
		messagePanel.transform.SetParent(canvas.transform, false);
		messagePanel.transform.localScale = new Vector3(1,1,1);
		messagePanel.Message = message;
		// OK retries the save; removed first so repeated failures leave one subscription.
		MessagePanel.OnOKButtonClick -= PerformInitialSave;
		MessagePanel.OnOKButtonClick += PerformInitialSave;
	}

	public void PerformInitialSave () {
		Singleton<PlayerDataManager>.Instance.SavePlayerData(OnPlayerDataSaved);
	}
}
