// Stand-in for the Universal Fighting Engine (UFE 1.x) asset: the screen base classes the game's screens derive from,
// with the members they override or call. A screen change is recorded in UFE.currentScreenName (the engine would build it).
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UFEScreen : MonoBehaviour
{
	// Stand-in only: the option HighlightOption selected.
	public Selectable highlightedOption;

	public virtual void DoFixedUpdate() { }

	public virtual void OnShow() { }
}

public static class UFEScreenExtensions
{
	// Only the cancel part of the engine's navigation: Escape plays cancelSound and runs cancelAction.
	public static void DefaultNavigationSystem(this UFEScreen screen, AudioClip selectSound = null, AudioClip moveCursorSound = null, Action cancelAction = null, AudioClip cancelSound = null)
	{
		if (cancelAction != null && Input.GetKeyDown(KeyCode.Escape))
		{
			if (cancelSound != null) UFE.PlaySound(cancelSound);
			cancelAction();
		}
	}

	public static Selectable FindFirstSelectable(this UFEScreen screen)
	{
		return screen.GetComponentsInChildren<Selectable>().FirstOrDefault(s => s.interactable);
	}

	public static void HighlightOption(this UFEScreen screen, Selectable option, BaseEventData pointer = null)
	{
		screen.highlightedOption = option;
	}
}

public class MainMenuScreen : UFEScreen
{
	public void GoToStoryModeScreen()
	{
		UFE.gameMode = GameMode.StoryMode;
		UFE.RequestScreen("StoryModeScreen");
	}

	public void GoToVersusModeScreen()
	{
		UFE.gameMode = GameMode.VersusMode;
		UFE.RequestScreen("VersusModeScreen");
	}
}

public class VersusModeScreen : UFEScreen
{
	public void GoToMainMenu()
	{
		UFE.RequestScreen("MainMenuScreen");
	}
}

public class VersusModeAfterBattleScreen : UFEScreen
{
	public virtual void RepeatBattle()
	{
		UFE.RequestScreen("LoadingBattleScreen");
	}

	public virtual void GoToStageSelectionScreen()
	{
		UFE.RequestScreen("StageSelectionScreen");
	}

	public void GoToCharacterSelectionScreen()
	{
		UFE.RequestScreen("CharacterSelectionScreen");
	}

	public void GoToMainMenu()
	{
		UFE.RequestScreen("MainMenuScreen");
	}
}

public class NetworkGameScreen : UFEScreen
{
	// This machine's first IPv4 address.
	public string GetIp()
	{
		IPAddress address = Dns.GetHostAddresses(Dns.GetHostName()).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
		return (address ?? IPAddress.Loopback).ToString();
	}
}

public class JoinGameScreen : UFEScreen { }

public class StoryModeTextureScreen : UFEScreen
{
	public bool skippable;
}

public class BattleGUI : UFEScreen { }
