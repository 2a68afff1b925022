/*
 * Exercises menu-side behaviour through the test host. Each test builds a scene with Host.Build or
 * Started, then drives components by SendMessage using their handler names. It advances frames and
 * asserts on UI state, PlayerPrefs, statics such as UFE and Time.timeScale, and the host log.
 * Static state outlives a test, so tests clear what they read, such as the panel event lists and
 * the audio log. Network-bound steps wait with RunUntil, and the internet checks point the checked
 * host at a local port where nothing listens.
 */
using System;
using System.Linq;
using System.Reflection;
using FenbeTec;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static GameScenes;
using Object = UnityEngine.Object;

/// <summary>
/// Uses StoryTest's roster, menu and Started builders, plus GameTest's per-test data path and host
/// reset.
/// </summary>
public class MenuTests : StoryTest
{
	[Fact]
	public void MainMenuShowsBannerLanguageMusicPortraitAndRankLabel()
	{
		// The stored language index 1 should make OnShow set UFE.language to Spanish, and the rank
		// label below is expected in Spanish too.
		PlayerPrefs.SetInt("key_idioma", 1);
		// Seven completed worlds should give rank 1. With character 7 unlocked, the portrait shown
		// is the one Portraits(7) downloads.
		UFE.completedWorlds = 7;
		// audioLog is static, so earlier entries are cleared before checking that the menu music
		// played.
		UFE.audioLog.Clear();
		Host.Build(() => { Managers(); Menu(7); menu.music = new AudioClip { name = "menu" }; });
		// The download runs after the build so that DownloadImage exists. Its image is told apart
		// from the 8×8 roster textures by its width of 4.
		Portraits(7);
		AdsManager.Instance.Initialize();
		// Ad initialization finishes asynchronously, so the banner is only checked once the
		// supported banners are known.
		Assert.True(RunUntil(() => AdsManager.Instance.BannerSupports != null));

		// OnShow is sent by hand, and ten frames then let the banner and music requests take
		// effect.
		menu.SendMessage("OnShow");
		Host.RunFrames(10);
		Assert.True(Advertisement.Banner.isShown);
		Assert.Equal("Spanish", UFE.language);
		// The story-mode button is expected to be the highlighted option on show.
		Assert.Same(menu.transform.Find("Button_StoryMode").GetComponent<Button>(), menu.highlightedOption);
		Assert.Contains("PlayMusic menu", UFE.audioLog);
		Assert.Equal(4, GameObject.Find("Character Portrait").GetComponent<Image>().sprite.texture.width);
		// The manager's portrait texture should be the same object as the config's small picture,
		// not a copy.
		Assert.Same(UFE.config.characters[0].profilePictureSmall, CharacterManager.Instance.characters[0].Portraits.texture);
		Assert.Equal("Modo historia, rango 1", TextOf(menu, "Button_StoryMode/Text"));
	}

	/// <summary>
	/// The expected ranks fit completed worlds divided by six with integer division: 5 gives 0, 17
	/// gives 2 and 18 gives 3. The label caps that last one as 3+ and colours it yellow.
	/// </summary>
	[Theory]
	[InlineData(5, "Story mode, rank 0")]
	[InlineData(17, "Story mode, rank 2")]
	[InlineData(18, "Story mode, rank 3+")]
	public void StoryLabelFollowsRankTopRankIsYellowAMissingPortraitKeepsTheSprite(int worlds, string label)
	{
		UFE.completedWorlds = worlds;
		// With no language set, the menu is expected to fall back to English.
		UFE.language = null;
		Sprite kept = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero);
		Host.Build(() => { if (worlds == 5) Menu(); else Menu(2); }); // none unlocked: no portrait either
		// A marker sprite is set after the build. No portrait was downloaded for the unlocked
		// character, so OnShow must leave the marker in place.
		GameObject.Find("Character Portrait").GetComponent<Image>().sprite = kept;
		menu.SendMessage("OnShow");
		Text text = menu.transform.Find("Button_StoryMode/Text").GetComponent<Text>();
		Assert.Equal(label, text.text);
		Assert.Equal(worlds >= 18 ? Color.yellow : Color.white, text.color);
		Assert.Equal("English", UFE.language);
		Assert.Same(kept, GameObject.Find("Character Portrait").GetComponent<Image>().sprite);
	}

	[Fact]
	public void ModeChoiceVersusAfterBattleNetworkAndAuxScreens()
	{
		// Port 7777 is set after the build; the network screen's info text reads it later.
		Host.Build(() => Menu(0));
		UFE.config.networkOptions.port = 7777;
		// Choosing versus: loadModo should switch to VersusModeScreen and set the game mode to
		// match.
		menu.SendMessage("setModoHistoria", false);
		menu.SendMessage("loadModo");
		Assert.Equal(("VersusModeScreen", GameMode.VersusMode), (UFE.currentScreenName, UFE.gameMode));
		// In versus mode the after-battle screen keeps its stage-selection button usable. After
		// the story-mode choice below, the same button must come out disabled.
		DefaultVersusModeAfterBattleScreen after = Started<DefaultVersusModeAfterBattleScreen>(s => Make("Button_Stage_Selection_Screen", s.transform, typeof(Button)));
		Assert.True(after.GetComponentInChildren<Button>().interactable);
		Object.DestroyImmediate(after.gameObject);

		// The versus screen is made current and a UFE component is started so Escape gets handled.
		// One frame with Escape held should return to the main menu.
		UFE.currentScreen = Started<DefaultVersusModeScreen>(s => Make("Back", s.transform, typeof(Button)));
		Started<UFE>();
		UFE.currentScreen.SendMessage("OnShow");
		Assert.NotNull(UFE.currentScreen.highlightedOption);
		Input.SetKey(KeyCode.Escape, true);
		Host.RunFrames(1);
		Assert.Equal("MainMenuScreen", UFE.currentScreenName);

		menu.SendMessage("setModoHistoria", true);
		menu.SendMessage("loadModo");
		Assert.Equal(("StoryModeScreen", GameMode.StoryMode), (UFE.currentScreenName, UFE.gameMode));
		after = Started<DefaultVersusModeAfterBattleScreen>(s => Make("Button_Stage_Selection_Screen", s.transform, typeof(Button)));
		Assert.False(after.GetComponentInChildren<Button>().interactable);

		// The info text should show an IPv4 address and the configured port, on two lines.
		DefaultNetworkScreen network = Started<DefaultNetworkScreen>(s => s.myInfoText = Label(s.transform, "Info"));
		Assert.Matches(@"^IP: \d+\.\d+\.\d+\.\d+\nPort: 7777$", network.myInfoText.text);
		// The join screen's status label starts as "-" and must be left as it is by starting.
		Started<DefaultJoinGameScreen>(s => s.connectionStatus = Label(s.transform, "Status", "-"));
		Assert.Equal("-", Object.FindObjectOfType<DefaultJoinGameScreen>().connectionStatus.text);

		// AuxMainMenu toggles its own object's active state. GoToDailyEvent loads the scene
		// registered just before, which takes effect after a frame.
		AuxMainMenu aux = Started<AuxMainMenu>();
		aux.SendMessage("DisableMainMenu");
		Assert.False(aux.gameObject.activeSelf);
		aux.SendMessage("EnableMainMenu");
		Assert.True(aux.gameObject.activeSelf);
		Host.RegisterScene("DailyEvent", () => { });
		aux.SendMessage("GoToDailyEvent");
		Host.RunFrames(1);
		Assert.Equal("DailyEvent", Application.loadedLevelName);
	}

	/// The static handler lists survive other tests: start from none.
	static void ClearPanelEvents()
	{
		// GetField finds the private static event fields, and ?. skips a name that a type doesn't
		// declare. Setting the field to null empties its invocation list.
		foreach (Type t in new[] { typeof(MessagePanel), typeof(DialogMessagePanel) })
			foreach (string e in new[] { "OnOKButtonClick", "OnCancelButtonClick" })
				t.GetField(e, BindingFlags.Static | BindingFlags.NonPublic)?.SetValue(null, null);
	}

	/// <summary>
	/// Builds a registered prefab holding only T and a Message label, which is enough for the panel
	/// to show text.
	/// </summary>
	static T Panel<T>() where T : MessagePanel
	{
		return Host.NewPrefab(typeof(T).Name, p => { p.AddComponent<T>(); Label(p.transform, "Message"); }).GetComponent<T>();
	}

	[Fact]
	public void MessageShowsOkRunsItsHandlersOnceAndThePanelGoes()
	{
		ClearPanelEvents();
		// messagePanelPrefab is set inside the build, so it is in place before AskForPermissions
		// wakes.
		AskForPermissions ask = Started<AskForPermissions>(a => a.messagePanelPrefab = Panel<MessagePanel>());
		int ok = 0;
		MessagePanel.OnOKButtonClick += () => ok++;
		ask.SendMessage("ShowMessagePanel", "Allow storage?");
		MessagePanel panel = ask.GetComponentInChildren<MessagePanel>();
		Assert.Equal("Allow storage?", TextOf(panel, "Message"));
		// The click runs the handlers and the panel is destroyed by the frame end, which Unity's
		// overloaded == null detects.
		panel.SendMessage("OnButtonClick");
		Host.RunFrames(1);
		Assert.Equal(1, ok);
		Assert.True(panel == null);

		// A second panel's click must not run the handler again, because the first click emptied
		// the list.
		ask.SendMessage("ShowMessagePanel", "Again");
		ask.GetComponentInChildren<MessagePanel>().SendMessage("OnButtonClick");
		Host.RunFrames(1);
		Assert.Equal(1, ok);
		Assert.Null(ask.GetComponentInChildren<MessagePanel>());
	}

	[Fact]
	public void DialogOkAndCancelRunOnlyTheirOwnHandlers()
	{
		ClearPanelEvents();
		// One prefab is instantiated three times, so each click comes from a fresh panel.
		DialogMessagePanel prefab = Panel<DialogMessagePanel>();
		int message = 0, ok = 0, cancel = 0;
		MessagePanel.OnOKButtonClick += () => message++;
		DialogMessagePanel.OnOKButtonClick += () => ok++;
		DialogMessagePanel.OnCancelButtonClick += () => cancel++;
		// Trace: the first OK click runs ok++ and clears both lists. The ok += 10 handler added
		// next is dropped by the second panel's cancel, whose own list was already empty. The
		// third cancel finds nothing, giving 0, 1, 0.
		DialogMessagePanel first = Object.Instantiate(prefab);
		first.SendMessage("OnButtonClick");
		DialogMessagePanel.OnOKButtonClick += () => ok += 10;
		DialogMessagePanel second = Object.Instantiate(prefab);
		second.SendMessage("OnCancelButtonClicked");
		Object.Instantiate(prefab).SendMessage("OnCancelButtonClicked");
		Host.RunFrames(1);
		Assert.Equal((0, 1, 0), (message, ok, cancel)); // either click clears both lists: no stale handler runs later
		Assert.True(first == null && second == null);
	}

	/// The rate prompt: "Ok" button, five animated stars.
	static GameObject RateMePrefab()
	{
		// Each star carries an Image that shows the Empty or Full sprite, plus an Animator whose
		// pick parameter is read after a click.
		return Host.NewPrefab("RateMe", p =>
		{
			RateMe rate = p.AddComponent<RateMe>();
			Make("Ok", p.transform, typeof(Button));
			rate.Empty = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
			rate.Full = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
			rate.Stars = Enumerable.Range(0, 5).Select(i => Make("Star" + i, p.transform, typeof(Image), typeof(Animator)).GetComponent<Image>()).ToList();
		});
	}

	[Fact]
	public void RateMeShowsOnceAfterTwoMinutesStarsFillFourOpenTheStore()
	{
		// Roster(2, 0) unlocks character 0, and its RateMePanel is replaced by the five-star
		// prefab.
		Host.Build(() => Roster(2, 0).RateMePanel = RateMePrefab());
		// Runs one frame that advances 121 s, just past the two-minute wait.
		Host.RunFrames(1, 121f);
		// UpdateCharactersAvailable starts twice, yet only one RateMe may appear.
		Started<UpdateCharactersAvailable>();
		Started<UpdateCharactersAvailable>();
		RateMe rate = Assert.Single(Object.FindObjectsOfType<RateMe>());
		Button ok = rate.transform.Find("Ok").GetComponent<Button>();
		Assert.False(ok.interactable);

		// Picking four stars enables Ok. The fill is animated star by star, so frames run before
		// the sprites and the fourth star's pick flag are checked.
		rate.SendMessage("star_clicked", 4);
		Assert.True(ok.interactable);
		Host.RunFrames(40); // 0.15 s per filled star
		Assert.Equal(new[] { rate.Full, rate.Full, rate.Full, rate.Full, rate.Empty }, rate.Stars.Select(s => s.sprite));
		Assert.Equal(true, rate.Stars[3].GetComponent<Animator>().parameters["pick"]);
		// Rating stores RATE_ME = 1 and, with four stars, opens the store page, which the host
		// logs.
		rate.SendMessage("Rate");
		Assert.Equal(1, PlayerPrefs.GetInt("RATE_ME"));
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.mitato.superherofighter3", Host.Log);
	}

	[Fact]
	public void RateMeWaitsTwoMinutesAndNotOnceRated()
	{
		// The first start comes before two minutes have passed, and the second after RATE_ME marks
		// the game as rated, so neither should show the prompt.
		Host.Build(() => Roster(1).RateMePanel = RateMePrefab());
		Started<UpdateCharactersAvailable>();
		PlayerPrefs.SetInt("RATE_ME", 1);
		Host.RunFrames(1, 121f);
		Started<UpdateCharactersAvailable>();
		Assert.Empty(Object.FindObjectsOfType<RateMe>());
	}

	/// <summary>
	/// Three stars store the rating without opening any page. Five stars with AmazonBuild set open
	/// the other store link.
	/// </summary>
	[Theory]
	[InlineData(3, false, null)]
	[InlineData(5, true, "OpenURL: http://www.amazon.com/gp/mas/dl/android?p=com.mitato.superherofighter3")]
	public void EveryRatingIsStoredOnlyFourOrFiveStarsOpenAStore(int stars, bool amazon, string url)
	{
		// Instantiated directly rather than through CharacterManager; one frame lets it start
		// before the star pick.
		RateMe rate = Object.Instantiate(RateMePrefab()).GetComponent<RateMe>();
		rate.AmazonBuild = amazon;
		Host.RunFrames(1);
		rate.SendMessage("star_clicked", stars);
		rate.SendMessage("Rate");
		Assert.Equal(1, PlayerPrefs.GetInt("RATE_ME"));
		// SingleOrDefault gives null when nothing was opened, matching the three-star case, and
		// throws if two pages were opened.
		Assert.Equal(url, Host.Log.SingleOrDefault(l => l.StartsWith("OpenURL")));
	}

	/// A checker under a Canvas with google.com at a closed port; the NoConnectionPanel prefab carries the checker too.
	static string Offline()
	{
		// The current hosts setting is saved and returned so the caller can bring the connection
		// back.
		string online = Environment.GetEnvironmentVariable(Host.HostsVariable);
		// Pointing the checked host at a closed port makes each check fail quickly with a refused
		// connection.
		Environment.SetEnvironmentVariable(Host.HostsVariable, "google.com=127.0.0.1:" + ClosedPort());
		// The panel itself carries a CheckInternet, so showing it starts a second check.
		Host.RegisterPrefab("NoConnectionPanel", Host.NewPrefab("NoConnectionPanel", p => p.AddComponent<CheckInternet>()));
		Host.Build(() => Make("Checker", Make("Canvas", null).transform, typeof(CheckInternet)));
		Assert.True(RunUntil(() => Host.Log.Count(l => l == "0") == 2)); // the checker's and then the panel's own check
		return online;
	}

	[Fact]
	public void OfflineShowsNoConnectionPanelAndStopsTimeRetryOnlineRemovesItAndTimeRuns()
	{
		// Once offline, the panel should be parented under the Canvas and time should be stopped.
		string online = Offline();
		GameObject panel = GameObject.Find("Canvas/NoConnectionPanel(Clone)");
		Assert.NotNull(panel);
		Assert.Equal(0f, Time.timeScale);
		// Restoring the hosts setting before Retry lets the panel's own check succeed. The panel
		// should then hide, timeScale should return to 1, and the next frame must advance
		// Time.time.
		Environment.SetEnvironmentVariable(Host.HostsVariable, online);
		panel.SendMessage("Retry");
		Assert.True(RunUntil(() => !panel.activeSelf));
		Assert.Equal(1f, Time.timeScale);
		float time = Time.time;
		Host.RunFrames(1);
		Assert.True(Time.time > time);
	}

	[Fact]
	public void RetryStillOfflineKeepsOnePanelOnlineStartShowsNone()
	{
		string online = Offline();
		// Still offline, Retry causes a third failed check. Time stays stopped, and two
		// CheckInternet instances (checker plus one panel) show that no second panel was made.
		GameObject.Find("NoConnectionPanel(Clone)").SendMessage("Retry");
		Assert.True(RunUntil(() => Host.Log.Count(l => l == "0") == 3));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(2, Object.FindObjectsOfType<CheckInternet>().Length);

		// Reset clears the scene. Back online, a lone checker should raise the slowed timeScale to
		// 1 and add no panel.
		Host.Reset();
		Environment.SetEnvironmentVariable(Host.HostsVariable, online);
		Time.timeScale = 0.5f;
		CheckInternet check = Started<CheckInternet>();
		Assert.True(RunUntil(() => Time.timeScale == 1f));
		Assert.Single(Object.FindObjectsOfType<CheckInternet>());
		Assert.True(check.gameObject.activeSelf);
	}

	[Fact]
	public void CheatsPanelHandlersDoWhatTheirNamesSay()
	{
		Cheats cheats = null;
		GameObject give = null;
		Host.Build(() =>
		{
			Managers();
			Roster(6);
			cheats = Make("Cheats", null, typeof(Cheats)).GetComponent<Cheats>();
			cheats.showHideButton = Make("ShowHide", cheats.transform, typeof(Button)).transform;
			give = Make("GiveGold", cheats.transform, typeof(Button));
			give.SetActive(false);
		});
		// The banner is shown first so that turning ads off can be seen to hide it.
		AdsManager.Instance.Initialize();
		Assert.True(RunUntil(() => AdsManager.Instance.BannerSupports != null));
		AdsManager.Instance.ShowAvailableBanner();
		Assert.True(Advertisement.Banner.isShown);

		PlayerPrefs.SetString("FIRST_RUN", "no");
		// ClearPlayerPrefs should delete stored keys, here FIRST_RUN.
		cheats.SendMessage("ClearPlayerPrefs");
		Assert.False(PlayerPrefs.HasKey("FIRST_RUN"));
		// Unlocking all characters should set each of the six characters to level 3. The
		// achievement log then reports 6.
		cheats.SendMessage("UnlockAllCharacters");
		Assert.All(CharacterManager.Instance.characters, c => Assert.Equal(3, c.level));
		cheats.SendMessage("ShowAchievementsGUI");
		Assert.Contains("Achievement " + AchievementIds.superHeroSquad + ": 6", Host.Log);
		// ShowOrHide toggles the hidden GiveGold button on and off but leaves the toggle button
		// itself active.
		cheats.SendMessage("ShowOrHide");
		Assert.True(give.activeSelf);
		cheats.SendMessage("ShowOrHide");
		Assert.False(give.activeSelf);
		Assert.True(cheats.showHideButton.gameObject.activeSelf);
		// EnableAds(false) turns on ads-free mode and hides the banner; true turns ads-free off
		// again.
		cheats.SendMessage("EnableAds", false);
		Assert.True(AdsManager.Instance.IsAdsFreeEnabled);
		Assert.False(Advertisement.Banner.isShown);
		cheats.SendMessage("EnableAds", true);
		Assert.False(AdsManager.Instance.IsAdsFreeEnabled);

		cheats.SendMessage("ResetAchievements");
		Assert.Contains("Warning: Reset Achievements not supported", Host.Log);
		// LoadTestAds loads the scene registered here. After a frame the new scene's object exists
		// and the Cheats object is gone with the old scene.
		Host.RegisterScene("PriledexTestAdsWithoutAdsManager", () => Make("TestAds", null));
		cheats.SendMessage("LoadTestAds");
		Host.RunFrames(1);
		Assert.NotNull(GameObject.Find("TestAds"));
		Assert.True(cheats == null);
	}
}
