// Stand-in for the Universal Fighting Engine (UFE 1.x) asset: UFE.config (GlobalInfo) and the option blocks the scripts read or set.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GameMode { None, VersusMode, StoryMode }

public class GlobalInfo : ScriptableObject
{
	public CharacterInfo[] characters = new CharacterInfo[0];
	public CharacterInfo player1Character;
	public CharacterInfo player2Character;
	public AIOptions aiOptions = new AIOptions();
	public NetworkOptions networkOptions = new NetworkOptions();
	public StoryMode storyMode = new StoryMode();
	public InputReferences[] player1_Inputs = new InputReferences[0];
	public GameGUI gameGUI = new GameGUI();
}

[Serializable]
public class AIOptions
{
	public float inputFrequency;
}

[Serializable]
public class NetworkOptions
{
	public int port;
}

[Serializable]
public class StoryMode
{
	public List<int> selectableCharactersInStoryMode = new List<int>();
	public List<int> selectableCharactersInVersusMode = new List<int>();
}

[Serializable]
public class GameGUI
{
	public CreditsScreen creditsScreen;
	public MainMenuScreen mainMenuScreen;
}
