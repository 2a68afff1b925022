/*
 * Main menu screen: each fixed update drives cursor navigation with the configured select, move
 * and cancel sounds. OnShow applies the saved language, highlights the first selectable option,
 * schedules the music and load sound, shows a random unlocked portrait and relabels the story-mode
 * button by progress. The button handlers either open the daily event scene after saving player
 * data, or activate the story-mode panel with the story flag set on the difficulty menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DefaultMainMenuScreen : MainMenuScreen
{
	public AudioClip onLoadSound;
	public AudioClip music;
	public AudioClip selectSound;
	public AudioClip cancelSound;
	public AudioClip moveCursorSound;
	public bool stopPreviousSoundEffectsOnLoad;
	public float delayBeforePlayingMusic = 0.1f;
	public Button buttonNetwork;
	public WorldStoryManager worldStoryManager;
	public MainMenuDificultad mainMenuDificultad;


	
	public static bool goingToStoryModeRequired = false;

	public override void DoFixedUpdate()
	{
		base.DoFixedUpdate();
		
		this.DefaultNavigationSystem(selectSound, moveCursorSound, null, cancelSound);

	}

	public override void OnShow ()
	{
		base.OnShow();

		FenbeTec.AdsManager.Instance.ShowAvailableBanner();

		// Saved language index 0 selects English and 1 selects Spanish; any other value leaves the
		// current language unchanged.
		int numIdioma = PlayerPrefs.GetInt("key_idioma", 0);
	
		if (numIdioma == 0)
		{
			UFE.SetLanguage("English");
		}
		else if (numIdioma == 1)
		{
			UFE.SetLanguage("Spanish");
		}

		this.HighlightOption(this.FindFirstSelectable());
		if (music != null)
		{
			UFE.DelayLocalAction(delegate { UFE.PlayMusic(music); }, delayBeforePlayingMusic);
		}
		// Sounds are stopped right away here, while the load sound below is only queued with the
		// same delay as the music.
		if (stopPreviousSoundEffectsOnLoad)
		{
			UFE.StopSounds();
		}
		if (onLoadSound != null)
		{
			UFE.DelayLocalAction(delegate { UFE.PlaySound(onLoadSound); }, delayBeforePlayingMusic);
		}

		//captura los portraint pequeños
		if(!CharacterManager.Instance.smallPortraitsCaptured)
			CharacterManager.Instance.CaptureSmallPortraits();

		//Elije un portrait pequeño al azar para mostrarlo esun seleccionado en el panel princuipal
		Image playerSelectPortrait = GameObject.Find("Character Portrait").GetComponent<Image>();
		Sprite rndSelectPortrait = CharacterManager.Instance.GetRandomUnlockedPortrait();

		if(rndSelectPortrait != null)
			playerSelectPortrait.sprite = rndSelectPortrait;

		// Actualiza el texto del boton modo historia
		UpdateStoryModeButtonLabel();
	}


	// Obtener el nivel de reputación del jugador (conseguida por completado toda la historia de un personaje)
	// Definir y cambiar el texto del boton Story Mode segun nivel de reputacion
	public void UpdateStoryModeButtonLabel(){

		getTextFromDic uiText = GameObject.Find("Button_StoryMode/Text").GetComponent<getTextFromDic>();
		// Integer division gives one rank per six completed worlds: 5 gives rank 0, 13 gives rank
		// 2, and 18 or more falls to the default case, which also colours the text yellow.
		int rank = UFE.completedWorlds / 6;

		switch (rank) {
			case 0: uiText.ID = 179; break;
			case 1: uiText.ID = 180; break;
			case 2: uiText.ID = 181; break;
			default: uiText.ID = 182; uiText.GetComponent<Text>().color = Color.yellow; break;
		}
		uiText.AplyText();
	}

	public void OnDailyEventButtonClick(){
		long currentMillis = PriledexUtils.CalculateEpochMillis (System.DateTime.UtcNow);
		DailyEventRestoration.DailyEventEnabled=false;
		GameObject.FindObjectOfType<DailyEventRestoration> ().SetDayFromMillis (currentMillis);

		// Saving happens after the daily-event flag and the day are set, and before the scene is
		// left.
		PlayerDataManager.Instance.BuildAndSavePlayerData ();

		Application.LoadLevel("DailyEvent");
	}


	public void GoToStoryModePanel(){
		
		if(worldStoryManager == null)
			Debug.Log("worldStoryManager null");
		
		worldStoryManager.gameObject.SetActive(true);
		mainMenuDificultad.setModoHistoria(true);
		
	}

	void OnDestroy()
	{
		// Releases assets that are no longer referenced once the menu object is destroyed.
		Resources.UnloadUnusedAssets();
	}
}
