using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using FenbeTec;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// The boot chain, started from the example's scenes as Unity starts them.
public class BootTests : GameTest
{
	public BootTests()
	{
		AccountLogin.fail = AccountStorage.failLoad = AccountStorage.failSave = false;
		UFE.currentScreenName = null;
		foreach (Type t in new[] { typeof(MessagePanel), typeof(DialogMessagePanel) })
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) f.SetValue(null, null);
	}

	static void Until(Func<bool> done) { Assert.True(RunUntil(done, 3000)); }

	static bool InScene(string name) { return Application.loadedLevelName == name; }

	static GameObject Find(string path) { return GameObject.Find(path); }

	/// A click: the button's handler sent to the object at path.
	static void Click(string path, string handler, object arg = null)
	{
		if (arg == null) Find(path).SendMessage(handler);
		else Find(path).SendMessage(handler, arg);
		Host.RunFrames(1);
	}

	static string PanelText(string panel, string child = "Message")
	{
		return Find("Canvas/" + panel + "(Clone)/" + child).GetComponent<Text>().text;
	}

	static TutorialManager Tutorial { get { return UnityEngine.Object.FindObjectOfType<TutorialManager>(); } }

	/// A first run up to the roster: English picked, then the Start scene's boot.
	static void FirstRunToRoster()
	{
		Host.LoadScene("SeleccionIdioma");
		Host.RunFrames(1);
		Click("Canvas/LanguagePanel/English", "set", "0");
		Until(() => InScene("Roster"));
	}

	/// The tutorial's questions answered (next phase, kind), then the pick-a-hero panel.
	static void AnswerTutorial(bool earth, bool good)
	{
		Until(() => Tutorial.Fases[2].activeSelf);
		Click("TutorialManager", "next", "true");
		Click("TutorialManager", "pickEarth", earth.ToString());
		Click("TutorialManager", "next", "true");
		Click("TutorialManager", "pickGood", good.ToString());
		Click("TutorialManager", "showPickAHero");
	}

	/// The first run through the tutorial with the hero at position n picked; returns its index.
	static int FirstRun(int n)
	{
		FirstRunToRoster();
		AnswerTutorial(true, true);
		int hero = Tutorial.TutorialHeroes[n].index;
		Click("TutorialManager", "pickHeroe", n.ToString());
		Until(() => InScene("LoadingAsync"));
		return hero;
	}

	/// A second run on the same data folder, from the first scene.
	static void SecondRun()
	{
		Host.Reset();
		GameScenes.Register();
		Host.LoadScene("SeleccionIdioma");
	}

	static int FreePort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	// The Start scene downloads the ads data, starts the ads, logs in, loads the (absent) save, clears the
	// stale first-run markers and loads the SplashController's scene.
	[Fact]
	public void Boot_InitialisesAdsLogsInLoadsAndOpensTheRoster()
	{
		PlayerPrefs.SetInt("FirstLoad", 1);
		PlayerPrefs.SetString("FIRST_RUN", "no");
		Host.LoadScene("Start");
		Until(() => InScene("Roster"));

		Assert.True(Advertisement.isInitialized);
		Assert.True(AdsManager.Instance.IsRewardedVideoAdAvailable());
		Assert.True(IdentityServicesManager.Instance.IsLoggedIn);
		Assert.False(IdentityServicesManager.Instance.IsGuest);
		Assert.False(PlayerPrefs.HasKey("FirstLoad"));
		Assert.False(PlayerPrefs.HasKey("FIRST_RUN"));
	}

	// Failure: ads data unreachable -> MessagePanel; its OK downloads again.
	[Fact]
	public void Boot_AdsDataUnreachable_MessagePanelOkRetries()
	{
		string hosts = Environment.GetEnvironmentVariable(Host.HostsVariable);
		Environment.SetEnvironmentVariable(Host.HostsVariable, "ads.example=127.0.0.1:" + FreePort());
		Host.LoadScene("Start");
		Until(() => Find("Canvas/MessagePanel(Clone)") != null);
		Assert.Equal("Unable to download ads data.", PanelText("MessagePanel"));
		Assert.False(Advertisement.isInitialized);

		Environment.SetEnvironmentVariable(Host.HostsVariable, hosts);
		Click("Canvas/MessagePanel(Clone)", "OnButtonClick");
		Until(() => InScene("Roster"));
		Assert.True(Advertisement.isInitialized);
		Assert.True(IdentityServicesManager.Instance.IsLoggedIn);
	}

	// Failure: login fails -> DialogMessagePanel; "Retry" logs in again (fails again: a new dialog; then
	// succeeds with the account); in another boot "Play Local" switches to the guest services and logs in.
	[Fact]
	public void Boot_LoginFails_DialogRetriesOrPlaysLocal()
	{
		AccountLogin.fail = true;
		Host.LoadScene("Start");
		Until(() => Find("Canvas/DialogMessagePanel(Clone)") != null);
		Assert.Equal("Unable to connect to Game Services.", PanelText("DialogMessagePanel"));
		Assert.Equal("Play Local", PanelText("DialogMessagePanel", "ConnectButton/Text"));
		Assert.Equal("Retry", PanelText("DialogMessagePanel", "CancelButton/Text"));

		Click("Canvas/DialogMessagePanel(Clone)", "OnCancelButtonClicked");
		Assert.NotNull(Find("Canvas/DialogMessagePanel(Clone)"));
		Assert.False(IdentityServicesManager.Instance.IsLoggedIn);
		AccountLogin.fail = false;
		Click("Canvas/DialogMessagePanel(Clone)", "OnCancelButtonClicked");
		Until(() => InScene("Roster"));
		Assert.True(IdentityServicesManager.Instance.IsLoggedIn);
		Assert.False(IdentityServicesManager.Instance.IsGuest);

		AccountLogin.fail = true;
		Host.Reset();
		GameScenes.Register();
		Host.LoadScene("Start");
		Until(() => Find("Canvas/DialogMessagePanel(Clone)") != null);
		Click("Canvas/DialogMessagePanel(Clone)", "OnButtonClick");
		Until(() => InScene("Roster"));
		Assert.True(IdentityServicesManager.Instance.IsGuest);
		Assert.True(IdentityServicesManager.Instance.IsLoggedIn);
		Assert.True(Find("Managers/GuestServices").GetComponent<GuestLogin>().IsLoggedIn);
	}

	// Failure: an unreadable account save -> MessagePanel; its OK loads again (now empty) and boots on.
	[Fact]
	public void Boot_LoadError_MessagePanelOkRetries()
	{
		string save = Path.Combine(dataPath, "account", "save.xml");
		Directory.CreateDirectory(Path.GetDirectoryName(save));
		File.WriteAllText(save, "not a save");
		Host.LoadScene("Start");
		Until(() => Find("Canvas/MessagePanel(Clone)") != null);
		Assert.Equal("Unable to load saved game.", PanelText("MessagePanel"));
		Click("Canvas/MessagePanel(Clone)", "OnButtonClick");
		Host.RunFrames(5);
		Assert.True(InScene("Start"));
		Assert.NotNull(Find("Canvas/MessagePanel(Clone)"));

		File.Delete(save);
		Click("Canvas/MessagePanel(Clone)", "OnButtonClick");
		Until(() => InScene("Roster"));
		Assert.Null(Find("Canvas/MessagePanel(Clone)"));
	}

	// The first run shows the language panel; a pick stores key_idioma and loads Start; the flag toggles the
	// language and loads Start; with FIRST_RUN "no" the scene goes straight to Start.
	[Fact]
	public void LanguageSelection_PickFlagAndLaterRuns()
	{
		Action boot = () =>
		{
			Host.Reset();
			GameScenes.Register();
			Host.RegisterScene("Start", () => { });
			Host.LoadScene("SeleccionIdioma");
			Host.RunFrames(2);
		};
		boot();
		Assert.True(InScene("SeleccionIdioma"));
		Assert.NotNull(Find("Canvas/LanguagePanel"));
		Click("Canvas/LanguagePanel/Spanish", "set", "1");
		Host.RunFrames(1);
		Assert.True(InScene("Start"));
		Assert.Equal(1, PlayerPrefs.GetInt("key_idioma"));
		Assert.Equal(1, Multilenguaje.Instance.idioma);

		boot();
		Assert.Equal(1, Multilenguaje.Instance.idioma);
		Click("Canvas/Flag", "cambiar");
		Host.RunFrames(1);
		Assert.True(InScene("Start"));
		Assert.Equal(0, PlayerPrefs.GetInt("key_idioma"));
		Assert.Equal(0, Multilenguaje.Instance.idioma);

		PlayerPrefs.SetString("FIRST_RUN", "no");
		boot();
		Assert.True(InScene("Start"));
	}

	// Dictionary texts in the chosen language; amounts get the language's thousand separator.
	[Fact]
	public void LocalisedText_DictionaryAndThousandSeparator()
	{
		PlayerPrefs.SetInt("key_idioma", 1);
		// the dictionary as an editor saves it: a blank line and a trailing newline
		Host.RegisterPrefab("Diccionario", new TextAsset(Resources.Load<TextAsset>("Diccionario").text.Replace("\n40|", "\n\n40|") + "\n"));
		Text label = null, amount = null;
		Host.Build(() =>
		{
			GameScenes.Make("Multilenguaje", null, typeof(Multilenguaje));
			label = GameScenes.Label(GameScenes.Make("Canvas", null).transform, "Label");
			label.gameObject.AddComponent<getTextFromDic>().ID = 181;
			amount = GameScenes.Label(label.transform.parent, "Amount", "1234567");
			amount.gameObject.AddComponent<ThousandSeparator>().preAppend = "";
		});
		Assert.Equal("Modo historia, rango 2", label.text);
		Assert.Equal("1.234.567", amount.text);

		Host.RunFrames(1);
		Multilenguaje.Instance.idioma = 0;
		label.GetComponent<getTextFromDic>().AplyText();
		amount.text = "Gold 98765";
		Host.RunFrames(1);
		Assert.Equal("Story mode, rank 2", label.text);
		Assert.Equal("98,765", amount.text);
	}

	// A first run goes to the tutorial; a later run applies the saved data, downloads the unlocked
	// hero's missing portrait, skips the tutorial and loads LoadingAsync.
	[Fact]
	public void RosterStart_LaterRunAppliesSaveAndDownloadsMissingPortraits()
	{
		int hero = FirstRun(0);
		string portraits = Path.Combine(dataPath, "DownloadedPortraits");
		Directory.Delete(portraits, true);
		ResourcesManager.Gold = ResourcesManager.Plutonium = 0;

		SecondRun();
		Until(() => InScene("Roster"));
		Assert.Equal("no", PlayerPrefs.GetString("FIRST_RUN"));
		Assert.Equal(1, PlayerPrefs.GetInt("FirstLoad"));
		Host.RunFrames(1);
		Assert.True(InScene("LoadingAsync"));
		Until(() => File.Exists(Path.Combine(portraits, hero + ".png")));
		Assert.Equal(500, ResourcesManager.Gold);
		Assert.Equal(60, ResourcesManager.Plutonium);
		Assert.Equal(new[] { hero }, CharacterManager.Instance.FindUnlockedCharacters().Select(c => c.index));
	}

	// Phases 0-2 open by themselves, later ones on an answer; three distinct heroes of the chosen kind; a pick
	// unlocks that hero, saves fresh data with it, sets FIRST_RUN "no" and loads LoadingAsync.
	[Fact]
	public void Tutorial_PhasesPickOfTheChosenKindSaveAndLoad()
	{
		FirstRunToRoster();
		Host.RunFrames(1);
		Assert.Equal(new[] { true, false, false }, Tutorial.Fases.Take(3).Select(f => f.activeSelf));
		Until(() => Tutorial.Fases[2].activeSelf);
		Host.RunFrames(50);
		Assert.False(Tutorial.Fases[3].activeSelf);

		Click("TutorialManager", "next", "true");
		Assert.True(Tutorial.Fases[3].activeSelf);
		Assert.False(Tutorial.Fases[4].activeSelf);
		Click("TutorialManager", "pickEarth", "false");
		Click("TutorialManager", "next", "true");
		Click("TutorialManager", "pickGood", "true");
		Click("TutorialManager", "showPickAHero");
		Assert.True(Tutorial.PickAHeroPanel.activeSelf);
		Assert.False(Tutorial.Fases[0].activeSelf);
		Assert.Equal(3, Tutorial.TutorialHeroes.Distinct().Count());
		Assert.All(Tutorial.TutorialHeroes, c => Assert.True(!c.Earth && c.Good));

		int hero = Tutorial.TutorialHeroes[1].index;
		Click("TutorialManager", "pickHeroe", "1");
		Assert.Equal(new[] { hero }, CharacterManager.Instance.FindUnlockedCharacters().Select(c => c.index));
		Assert.Equal("no", PlayerPrefs.GetString("FIRST_RUN"));
		Until(() => InScene("LoadingAsync"));

		int loaded = -1;
		PlayerDataManager.Instance.LoadPlayerData(code => loaded = code);
		Assert.Equal(PlayerDataManager.ResultCodeOk, loaded);
		Assert.Equal(new[] { hero }, Enumerable.Range(0, 100).Where(i => PlayerDataManager.playerData.isCharacterUnlocked[i]));
		Assert.Equal(500, PlayerDataManager.playerData.gold);
	}

	// Failure: a failed save shows a panel (heroes hidden, no FIRST_RUN); its OK saves again and goes on.
	[Fact]
	public void Tutorial_FailedSave_PanelOkRetries()
	{
		FirstRunToRoster();
		AnswerTutorial(false, false);
		AccountStorage.failSave = true;
		Click("TutorialManager", "pickHeroe", "2");
		Click("TutorialManager", "pickHeroe", "2"); // picked again, fails again: a second panel
		Assert.Equal("There was a problem saving player data. Try again", PanelText("MessagePanel"));
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<HitBoxesScript>());
		Assert.False(PlayerPrefs.HasKey("FIRST_RUN"));

		AccountStorage.failSave = false;
		Click("Canvas/MessagePanel(Clone)", "OnButtonClick");
		Assert.Equal("no", PlayerPrefs.GetString("FIRST_RUN"));
		Assert.Single(Host.Log, l => l == "TutorialManager.OnPlayerDataSaved OK"); // one click, one save
		Until(() => InScene("LoadingAsync"));
		Assert.True(File.Exists(Path.Combine(dataPath, "account", "save.xml")));
	}

	// LoadingAsync loads TrainingRoom asynchronously with the progress on its slider and text; the main menu
	// then shows an unlocked hero's portrait and the story label (first run, then a second run from the save).
	[Fact]
	public void Loading_ProgressThenTrainingRoomMainMenu()
	{
		int hero = FirstRun(2);
		Slider slider = Find("Canvas/Slider").GetComponent<Slider>();
		Text text = Find("Canvas/Progress").GetComponent<Text>();
		Host.RunFrames(2);
		Assert.Equal(0.45f, slider.value, 3);
		Assert.Equal("45.00", text.text);
		Host.RunFrames(1);
		Assert.Equal("90.00", text.text);
		Until(() => UFE.currentScreenName == "MainMenuScreen");
		Assert.True(InScene("TrainingRoom"));
		Assert.IsType<DefaultMainMenuScreen>(UFE.currentScreen);
		Assert.Equal("Story mode, rank 0", Find("Button_StoryMode/Text").GetComponent<Text>().text);

		// The menu shows the portrait from disk; on a first run the hero's download may still be on its way.
		Until(() => File.Exists(Path.Combine(dataPath, "DownloadedPortraits", hero + ".png")));
		RunUntil(() => false, 100); // the pick's and the save's portrait chains both end
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
		UFE.currentScreenName = null;
		SecondRun();
		Until(() => UFE.currentScreenName == "MainMenuScreen");
		Assert.Equal("English", UFE.language);
		Assert.NotNull(Find("CanvasGroup/Canvas/MainMenuScreen(Clone)/Character Portrait").GetComponent<Image>().sprite);
	}
}
