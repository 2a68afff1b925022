// Stand-in for the Universal Fighting Engine (UFE 1.x) asset: the static UFE members the scripts use.
// No fighting is simulated: a battle's events are raised by the host or a test through the Raise... methods.
// The game's own additions to UFE (completedWorlds, attributesPlayer1/2, ResetStoryMode...) live in src.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class UFE : MonoBehaviour
{
	public delegate void GameBeginHandler(CharacterInfo player1, CharacterInfo player2, StageOptions stage);
	public delegate void MoveHandler(MoveInfo move, CharacterInfo player);
	public delegate void HitHandler(HitBox strokeHitBox, MoveInfo move, CharacterInfo player);

	public static GlobalInfo config;
	public static GameMode gameMode = GameMode.None;
	public static UFEScreen currentScreen;

	public static event GameBeginHandler OnGameBegin;
	public static event MoveHandler OnMove;
	public static event HitHandler OnHit;
	public delegate void GameEndsHandler(CharacterInfo winner, CharacterInfo loser);
	public static event GameEndsHandler OnRoundEnds;

	// Stand-in only: what the engine was asked for, read by the host or a test.
	public static string currentScreenName;
	public static string language;
	public static readonly List<string> audioLog = new List<string>();

	static DelayRunner delayRunner;

	// Stand-in only: the host or a test raises the battle events the engine would raise.
	public static void RaiseGameBegin(CharacterInfo player1, CharacterInfo player2, StageOptions stage)
	{
		if (OnGameBegin != null) OnGameBegin(player1, player2, stage);
	}

	public static void RaiseMove(MoveInfo move, CharacterInfo player)
	{
		if (OnMove != null) OnMove(move, player);
	}

	public static void RaiseHit(HitBox strokeHitBox, MoveInfo move, CharacterInfo player)
	{
		if (OnHit != null) OnHit(strokeHitBox, move, player);
	}

	public static void RaiseRoundEnds(CharacterInfo winner, CharacterInfo loser)
	{
		if (OnRoundEnds != null) OnRoundEnds(winner, loser);
	}

	public static CharacterInfo GetPlayer1()
	{
		return config.player1Character;
	}

	public static CharacterInfo GetPlayer2()
	{
		return config.player2Character;
	}

	public static void SetLanguage(string newLanguage)
	{
		language = newLanguage;
	}

	public static void DelayLocalAction(Action action, float seconds)
	{
		if (delayRunner == null)
		{
			GameObject go = new GameObject("UFE DelayLocalAction");
			DontDestroyOnLoad(go);
			delayRunner = go.AddComponent<DelayRunner>();
		}
		delayRunner.StartCoroutine(Delay(action, seconds));
	}

	static IEnumerator Delay(Action action, float seconds)
	{
		yield return new WaitForSeconds(seconds);
		action();
	}

	public static void PlayMusic(AudioClip music)
	{
		audioLog.Add("PlayMusic " + music.name);
	}

	public static void PlaySound(AudioClip sound)
	{
		audioLog.Add("PlaySound " + sound.name);
	}

	public static void StopSounds()
	{
		audioLog.Add("StopSounds");
	}

	// The engine's inspector field: the config asset the UFE object starts with.
	public GlobalInfo UFE_Config;

	void Awake()
	{
		if (UFE_Config != null) config = UFE_Config;
	}

	// The engine opens its first screen when it starts: the main menu, if the config has one.
	void Start()
	{
		if (config != null && config.gameGUI.mainMenuScreen != null) StartMainMenuScreen();
	}

	public static void StartMainMenuScreen()
	{
		ShowScreen(Instantiate(config.gameGUI.mainMenuScreen), "MainMenuScreen");
	}

	// Replaces the current screen with the credits screen prefab under the UFE canvas.
	public static void StartCreditsScreen()
	{
		ShowScreen(Instantiate(config.gameGUI.creditsScreen), "CreditsScreen");
	}

	static void ShowScreen(UFEScreen screen, string screenName)
	{
		if (currentScreen != null) Destroy(currentScreen.gameObject);
		screen.transform.SetParent(GameObject.Find("CanvasGroup/Canvas").transform, false);
		currentScreen = screen;
		currentScreenName = screenName;
		screen.OnShow();
	}

	// Records a screen the stand-in screens ask for (the engine would build it).
	internal static void RequestScreen(string screenName)
	{
		currentScreenName = screenName;
		Debug.Log("UFE screen requested: " + screenName);
	}

	void FixedUpdate()
	{
		if (currentScreen != null) currentScreen.DoFixedUpdate();
	}

	internal class DelayRunner : MonoBehaviour { }
}
