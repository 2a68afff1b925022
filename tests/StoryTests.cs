/*
 * Builds the character roster, main menu and story world map out of bare GameObjects and checks
 * story-mode behaviour. It covers world progress on the map, portrait downloads before play,
 * battle screen texts and portraits, the stage counter with its analytics hits, and progress
 * cheats. StoryTest's builders are meant for use inside Host.Build, where set-up runs before
 * components wake; Started adds the one frame that runs Start. Portraits download through the
 * game's DownloadImage from the portrait host named in the hosts setting. Tests wait for them with
 * RunUntil and break a download by pointing that host at a closed port.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameScenes;

/// Builders shared by the story and menu tests.
public abstract class StoryTest : GameTest
{

	/// <summary>
	/// Set by Menu; the menu tests send their messages to it.
	/// </summary>
	protected DefaultMainMenuScreen menu;

	/// Inside Host.Build: the CharacterManager the roster scene left (its Start ran there: disabled here) with
	/// characters "Hero<i>" (level 3 = unlocked), the UFE config with their infos, and the portrait downloader.
	protected static CharacterManager Roster(int count, params int[] unlocked)
	{
		// Replaces the static config, so anything earlier tests stored there is discarded.
		UFE.config = ScriptableObject.CreateInstance<GlobalInfo>();
		UFE.config.characters = new CharacterInfo[count];
		CharacterManager cm = Make("CharacterManager", null, typeof(CharacterManager)).GetComponent<CharacterManager>();
		// Disabled so that its Start does not run in these scenes.
		cm.enabled = false;
		cm.characters = new List<Character>();
		// An empty placeholder prefab; tests that show the rate prompt replace it.
		cm.RateMePanel = Host.NewPrefab("RateMe");
		for (int i = 0; i < count; i++)
		{
			UFE.config.characters[i] = ScriptableObject.CreateInstance<CharacterInfo>();
			UFE.config.characters[i].age = i;
			// These are 8×8 textures, so a downloaded portrait can be told apart by its size.
			UFE.config.characters[i].profilePictureSmall = new Texture2D(8, 8);
			Character c = Make("Hero" + i, cm.transform, typeof(Character)).GetComponent<Character>();
			c.index = i;
			// Level 3 marks a character as unlocked; every index not listed stays at 0.
			c.level = unlocked.Contains(i) ? 3 : 0;
			cm.characters.Add(c);
		}
		// Besides DownloadImage, the downloader object carries a component type fetched by name
		// from DownloadImage's assembly.
		Make("DownloadImage", null, typeof(DownloadImage).Assembly.GetType("ReadFromText"), typeof(DownloadImage));
		return cm;
	}

	/// Portraits fetched from the portrait server by the game's DownloadImage.DownloadPortrait.
	protected static void Portraits(params int[] ids)
	{
		// One frame so that the downloader wakes before DownloadImage.Instance is used.
		Host.RunFrames(1);
		foreach (int i in ids) DownloadImage.Instance.StartCoroutine(DownloadImage.Instance.DownloadPortrait(i, null));
		// Waits until every requested id is on disk; All applies the disk check to each id.
		Assert.True(RunUntil(() => ids.All(DownloadImage.Instance.ExistsPortraitInDisk)));
	}

	/// Inside Host.Build: a Canvas and the main menu screen with its mode choice, story button label and portrait.
	protected void Menu(params int[] unlocked)
	{
		// Forty characters cover six worlds of five enemies and the later indices the tests use.
		Roster(40, unlocked);
		Make("Canvas", null);
		menu = Make("MainMenu", null, typeof(DefaultMainMenuScreen), typeof(MainMenuDificultad)).GetComponent<DefaultMainMenuScreen>();
		// The menu and its difficulty component are linked to each other in both directions.
		menu.mainMenuDificultad = menu.GetComponent<MainMenuDificultad>();
		menu.mainMenuDificultad.mainMenuScreen = menu;
		// Label leaves a Button_StoryMode object, found on the next line, which then gets its
		// Button. getTextFromDic lets the label be filled from the text dictionary.
		Label(menu.transform, "Button_StoryMode/Text").gameObject.AddComponent<getTextFromDic>();
		menu.transform.Find("Button_StoryMode").gameObject.AddComponent<Button>();
		Make("Character Portrait", menu.transform, typeof(Image));
	}

	/// A root object with T (set up before it wakes), after the frame that starts it.
	protected static T Started<T>(Action<T> set = null) where T : Component
	{
		T c = null;
		// set runs inside the build, before the component wakes, and the frame after the build
		// runs Start.
		Host.Build(() => { c = Make(typeof(T).Name, null, typeof(T)).GetComponent<T>(); set?.Invoke(c); });
		Host.RunFrames(1);
		return c;
	}

	protected static int ClosedPort()
	{
		// Port 0 lets the system choose a free loopback port. Stopping the listener leaves nothing
		// there, so connections are refused.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	/// <summary>
	/// Reads the Text component on a child found by path.
	/// </summary>
	protected static string TextOf(Component c, string child) { return c.transform.Find(child).GetComponent<Text>().text; }
}

public class StoryTests : StoryTest
{
	/// <summary>
	/// The world map built by Map; tests read its grid position and arrow buttons.
	/// </summary>
	WorldStoryManager map;

	/// The story part of TrainingRoom: the menu and the inactive world map, six worlds of five enemies each
	/// (world w: characters 5w..5w+4, name text 10+w, description 160+w), the grid at the first world.
	void Map(int completed, int defeated, Action beforeOpen = null)
	{
		// Story progress is static, and Map sets it before building so the map opens on it.
		UFE.completedWorlds = completed;
		UFE.defeatedCharactersInCurrentWorld = defeated;
		// The loading panel prefab has a FirstLoadText child. It is shown under the Canvas while a
		// world's enemy portraits download.
		Host.RegisterPrefab("LoadingPanel", Host.NewPrefab("LoadingPanel", p => Make("FirstLoadText", p.transform)));
		Host.Build(() =>
		{
			// Characters 1 and 12 are unlocked, and character 20 is set to level 4.
			Menu(1, 12);
			CharacterManager.Instance.characters[20].level = 4;
			map = Make("WorldStoryManager", null, typeof(WorldStoryManager)).GetComponent<WorldStoryManager>();
			menu.worldStoryManager = map;
			map.nextButton = Make("Next", map.transform, typeof(Button));
			map.lastButton = Make("Last", map.transform, typeof(Button));
			RectTransform grid = (RectTransform)Make("WorldsGrid", map.transform).transform;
			// 4550 is the grid x with world 0 in view. The expected positions move it 1816 left
			// per world: 918 for world 2, −4530 for world 5.
			grid.anchoredPosition = new Vector2(4550, 0);
			for (int w = 0; w < 6; w++)
			{
				WorldPanel p = Make("World" + w, grid, typeof(WorldData), typeof(WorldPanel)).GetComponent<WorldPanel>();
				p.worldData = p.GetComponent<WorldData>();
				p.worldData.worldNameTextReference = 10 + w;
				p.worldData.descriptionTextReference = 160 + w;
				p.enemyCharacters = CharacterManager.Instance.characters.GetRange(5 * w, 5);
				Label(p.transform, "Name");
				Label(p.transform, "Defeated");
				Make("Lock", p.transform);
				Make("PlayButton", p.transform);
			}
			Make("Close", map.transform, typeof(CloseOnClickForWorldStoryManager));
			// The map and both arrows start inactive, so opening the panel has to turn them on.
			foreach (GameObject g in new[] { map.gameObject, map.nextButton, map.lastButton }) g.SetActive(false);
		});
		Host.RunFrames(1);
		// Hook for changes made after the scene exists but before the panel opens.
		beforeOpen?.Invoke();
		menu.SendMessage("GoToStoryModePanel");
		Host.RunFrames(1);
	}

	float GridX() { return ((RectTransform)map.transform.Find("WorldsGrid")).anchoredPosition.x; }

	[Fact]
	public void StoryMapShowsCurrentWorldDownloadsItsEnemiesAndPlays()
	{
		UFE.currentScreenName = null;
		// Eight completed worlds with 3 defeated: the current world is index 2 of six. Worlds 0 to
		// 2 are expected playable, world 2 reads 3/5, and worlds 3 to 5 are locked.
		Map(8, 3);
		WorldPanel[] worlds = map.GetComponentsInChildren<WorldPanel>();
		Assert.Equal(new[] { "5/5", "5/5", "3/5", "5/5", "5/5", "5/5" }, worlds.Select(w => TextOf(w, "Defeated")));
		Assert.Equal(new[] { false, false, false, true, true, true }, worlds.Select(w => w.transform.Find("Lock").gameObject.activeSelf));
		Assert.Equal(new[] { true, true, true, false, false, false }, worlds.Select(w => w.transform.Find("PlayButton").gameObject.activeSelf));
		Assert.Equal("Text 12", TextOf(worlds[2], "Name"));
		Assert.NotNull(GameObject.Find("Canvas/LoadingPanel(Clone)"));

		// Opening downloads world 2's enemies, 10 to 14, behind the loading panel. Character 15
		// belongs to world 3 and must not be fetched.
		Assert.True(RunUntil(() => GameObject.Find("LoadingPanel(Clone)") == null));
		Assert.True(new[] { 10, 11, 12, 13, 14 }.All(DownloadImage.Instance.ExistsPortraitInDisk));
		Assert.False(DownloadImage.Instance.ExistsPortraitInDisk(15));
		Host.RunFrames(30);
		// After 30 frames the grid has slid to world 2: 4550 − 2 × 1816 = 918.
		Assert.Equal(4550 - 2 * 1816f, GridX());
		Assert.True(map.nextButton.activeSelf && map.lastButton.activeSelf);

		map.SendMessage("OnPlayClick", worlds[2]);
		Assert.Equal("StoryModeScreen", UFE.currentScreenName);
		Assert.Equal(GameMode.StoryMode, UFE.gameMode);
		Assert.Equal(2, UFE.attributesPlayer2.attackLevel); // (8 * 5 + 3) / 15
		// World 2's description reference, 160 + 2, is kept for the champion screen.
		Assert.Equal(162, LoadStoryModeChamp.worldDesciptionCode);

		// Clicking Close should hide the map and remove its Close object.
		map.transform.Find("Close").SendMessage("OnClick");
		Host.RunFrames(1);
		Assert.False(map.gameObject.activeSelf);
		Assert.Null(map.transform.Find("Close"));

		Started<UpdateCharactersAvailable>();
		// The expected list holds 1 and 12 (level 3) and 20 (level 4), and leaves out every
		// level-0 character.
		Assert.Equal(new[] { 1, 12, 20 }, UFE.config.storyMode.selectableCharactersInStoryMode);
		Assert.Equal(new[] { 1, 12, 20 }, UFE.config.storyMode.selectableCharactersInVersusMode);
	}

	[Theory]
	[InlineData(0, 4550f, false, true)] // first world: checked at once, no way back
	[InlineData(11, -4530f, true, false)] // second pass, last world: no way on
	public void ArrowsHideAtTheEndsOfTheMap(int completed, float x, bool last, bool next)
	{
		Map(completed, 0);
		// Thirty frames leave time for the grid's slide before its position and the arrows are
		// read.
		Host.RunFrames(30);
		Assert.Equal(x, GridX());
		Assert.Equal(last, map.lastButton.activeSelf);
		Assert.Equal(next, map.nextButton.activeSelf);
	}

	[Fact]
	public void PortraitOnDiskCountsAsDownloadedAFailedDownloadClosesTheLoadingPanel()
	{
		// Before opening, portrait 0 is put on disk, the portrait host is pointed at a closed
		// port, and the log is emptied so only the panel's downloads are logged.
		Map(0, 0, () =>
		{
			Portraits(0);
			Environment.SetEnvironmentVariable(Host.HostsVariable, StandInServer.PortraitHost + "=127.0.0.1:" + ClosedPort());
			Host.Log.Clear();
		});
		// The failure is expected to be logged, and within five frames the loading panel should be
		// gone.
		Assert.True(RunUntil(() => Host.Log.Any(l => l.StartsWith("there was error"))));
		Host.RunFrames(5);
		Assert.Null(GameObject.Find("Canvas/LoadingPanel(Clone)"));
		Assert.False(DownloadImage.Instance.ExistsPortraitInDisk(1));
		// Character 0 is already on disk, so no download is logged for it. None is logged for 2
		// either, so the failed download of 1 ends the run.
		Assert.DoesNotContain("Charindex to download: 0", Host.Log);
		Assert.DoesNotContain("Charindex to download: 2", Host.Log);
	}

	/// A pre/post battle screen: quote, names and the portrait (RequestImage) as children.
	static ScreenPrePostBattle Screen(string name, ScreenPrePostBattle.TypeScreen type)
	{
		// A StoryModeTextureScreen sits beside the battle screen; its skippable flag is read
		// later.
		GameObject s = Make(name, null, typeof(StoryModeTextureScreen), typeof(ScreenPrePostBattle));
		ScreenPrePostBattle sp = s.GetComponent<ScreenPrePostBattle>();
		sp._typeScreen = type;
		sp.charText = Label(s.transform, "Quote").gameObject;
		sp.nameBig = Label(s.transform, "NameBig", "?");
		sp.nameSmall = Label(s.transform, "NameSmall", "?");
		sp.portrait = Make("Portrait", s.transform, typeof(Image), typeof(RequestImage));
		// Disabled so that finding it enabled later shows the loaded portrait reached the Image.
		sp.portrait.GetComponent<Image>().enabled = false;
		return sp;
	}

	[Fact]
	public void BeforeAndAfterScreensShowTheOpponentChampionScreenShowsTheWorld()
	{
		// The opponent comes from the OpponentCharIndex pref, and description code 163 is what the
		// champion screen should show.
		PlayerPrefs.SetInt("OpponentCharIndex", 3);
		LoadStoryModeChamp.worldDesciptionCode = 163;
		Host.Build(() => Roster(40));
		// Portraits of opponent 3 and of character 5 are downloaded first; player 1 is then set to
		// character 5.
		Portraits(3, 5);
		UFE.config.player1Character = UFE.config.characters[5];
		ScreenPrePostBattle before = null, after = null;
		Image champ = null;
		Host.Build(() =>
		{
			before = Screen("BeforeScreen", ScreenPrePostBattle.TypeScreen.Before);
			after = Screen("AfterScreen", ScreenPrePostBattle.TypeScreen.After);
			Transform end = Make("StoryEnd", null).transform;
			Label(end, "Description").gameObject.AddComponent<getTextFromDic>();
			champ = Make("Champion", end, typeof(Image), typeof(LoadStoryModeChamp)).GetComponent<Image>();
		});
		Host.RunFrames(1);

		// The before screen shows the opponent's name in both labels; the after screen leaves them
		// empty.
		Assert.Equal("Quote before fighting character 3", TextOf(before, "Quote"));
		Assert.Equal(new[] { "Hero3", "Hero3" }, new[] { before.nameBig.text, before.nameSmall.text });
		Assert.Equal("Quote after fighting character 3", TextOf(after, "Quote"));
		Assert.Equal(new[] { "", "" }, new[] { after.nameBig.text, after.nameSmall.text });
		foreach (ScreenPrePostBattle s in new[] { before, after })
		{
			Image portrait = s.portrait.GetComponent<Image>();
			Assert.True(portrait.enabled);
			Assert.Equal(4, portrait.sprite.texture.width);
		}
		// The download should also fill the config's big picture for character 3.
		Assert.Equal(4, UFE.config.characters[3].profilePictureBig.width);
		Assert.True(before.GetComponent<StoryModeTextureScreen>().skippable);
		Assert.False(after.GetComponent<StoryModeTextureScreen>().skippable);

		// The champion image should show player 1's downloaded portrait, and the description
		// should show the text for the stored code.
		Assert.Equal(4, champ.sprite.texture.width);
		Assert.Equal("World description", TextOf(champ.transform.parent, "Description"));
	}

	[Theory]
	[InlineData(ScreenPrePostBattle.TypeScreen.Before, "Quote before fighting character 37")]
	[InlineData(ScreenPrePostBattle.TypeScreen.After, "Quote after fighting character 37")]
	public void QuotesOfAddedCharactersStartAt186(ScreenPrePostBattle.TypeScreen type, string quote)
	{
		// Index 37 lies past the thirty characters of the six worlds, yet its quotes must still
		// name it.
		PlayerPrefs.SetInt("OpponentCharIndex", 37);
		Host.Build(() => Roster(40));
		Portraits(37);
		ScreenPrePostBattle s = null;
		Host.Build(() => s = Screen("Screen", type));
		Host.RunFrames(1);
		Assert.Equal(quote, TextOf(s, "Quote"));
	}

	[Fact]
	public void StageCountsWinsAndLossesAndStoryProgressCounts()
	{
		// The analytics hit list is static, so it is emptied to leave only this test's hits.
		Analytics.gua.hits.Clear();
		UFE.config = ScriptableObject.CreateInstance<GlobalInfo>();
		UFE.completedWorlds = 4;
		UFE.defeatedCharactersInCurrentWorld = 3;
		// Both modifiers apply on start: 2 + 1 gives stage 3, which both round hits then report.
		Started<ModifyStoryModeStage>(m => { m.modifier = 2; m.onStart = true; });
		Started<ModifyStoryModeStage>(m => { m.modifier = 1; m.onStart = true; });
		Assert.Equal(3, AnaliticsStoryMode.Instance.stage);
		Assert.Equal(0.2f, UFE.config.aiOptions.inputFrequency); // the stage's AI input frequency
		Started<AnaliticsSendWin>();
		Started<AnaliticsSendLose>();
		Started<AnaliticsCustomEventMibetia>(e => { e.onStart = true; e.name = "Story map"; });
		// Without onStart this event sends nothing.
		Started<AnaliticsCustomEventMibetia>(e => e.name = "Not on start");
		Assert.Equal(new[] { "Round WON 3", "Round LOST 3", "Story map" }, Analytics.gua.hits);
		// Starting ResetStoryModeStage brings the stage back to 0.
		Started<ResetStoryModeStage>();
		Assert.Equal(0, AnaliticsStoryMode.Instance.stage);

		Cheats cheats = Started<Cheats>();
		// Worlds hold five enemies: 3 defeated becomes 4, then the fifth completes world 4, giving
		// 5 worlds and 0 defeated.
		cheats.SendMessage("DefeatOneMoreInStory");
		Assert.Equal((4, 4), (UFE.completedWorlds, UFE.defeatedCharactersInCurrentWorld));
		cheats.SendMessage("DefeatOneMoreInStory");
		Assert.Equal((5, 0), (UFE.completedWorlds, UFE.defeatedCharactersInCurrentWorld));
		// Progress is cleared on start and again whenever the object is re-enabled.
		ResetStoryMode reset = Started<ResetStoryMode>();
		Assert.Equal((0, 0), (UFE.completedWorlds, UFE.defeatedCharactersInCurrentWorld));
		UFE.completedWorlds = 2;
		reset.gameObject.SetActive(false);
		reset.gameObject.SetActive(true);
		Assert.Equal(0, UFE.completedWorlds);
	}

	[Fact]
	public void StageModifierIsADelta()
	{
		UFE.config = ScriptableObject.CreateInstance<GlobalInfo>();
		// Without onStart, starting changes nothing, so the stage stays 0.
		ModifyStoryModeStage up = Started<ModifyStoryModeStage>(m => m.modifier = 2);
		Assert.Equal(0, AnaliticsStoryMode.Instance.stage);
		up.SendMessage("modify");
		up.SendMessage("modify");
		// Two modify calls add 4, and this start with −3 leaves 1.
		Started<ModifyStoryModeStage>(m => { m.modifier = -3; m.onStart = true; });
		Assert.Equal(1, AnaliticsStoryMode.Instance.stage);
	}
}
