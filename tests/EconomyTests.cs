/*
 * Tests the game's economy of energy, gold, plutonium, XP and shop purchases, and how player data
 * is saved, loaded, migrated and applied back into the running game. Every test first calls Game,
 * which resets the static resource fields and the account failure flags, then builds the managers
 * and a hero roster. Checker adds the energy checker and its panel prefab, Panel finds that panel
 * once it has been spawned, and Apply pushes edited player data through UpdateGameWithPlayerData.
 * Most tests then drive components with SendMessage or resource setters and assert on the
 * displays, the save file or the resources.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenbeTec;
using SIS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameScenes;

/// Builders shared by the economy and ads tests.
public abstract class EconomyTest : GameTest
{
	/// <summary>
	/// Current UTC time as epoch milliseconds; tests subtract minutes from it to fake old
	/// timestamps.
	/// </summary>
	protected static long Now { get { return PriledexUtils.CalculateEpochMillis(DateTime.UtcNow); } }
	/// <summary>
	/// Whole days since the epoch, truncated by integer division: 86400000 ms per day, so Now =
	/// 172900000 gives day 2.
	/// </summary>
	protected static int Today { get { return (int)(Now / 86400000); } }
	/// <summary>
	/// The guest save file that SaveGame and the other guest-mode saves are expected to write and
	/// that later asserts read.
	/// </summary>
	protected string GuestSave { get { return Path.Combine(dataPath, "guest.xml"); } }

	/// The Start scene's managers and the roster (kept across loads; its CharacterManager idle, as its start is the roster job's),
	/// with the resources at a known state.
	protected static CharacterManager Game(bool guest = true)
	{
		// These fields are static and so keep their values from earlier tests; Energy starts full
		// at 10 of 10 and everything else at zero.
		ResourcesManager.MaxEnergy = 10;
		ResourcesManager.Energy = 10;
		ResourcesManager.Plutonium = ResourcesManager.Gold = ResourcesManager.XP = ResourcesManager.VideosToWatch = 0;
		// The account login and storage failure switches are cleared so that only the migration
		// test turns them on.
		AccountLogin.fail = AccountStorage.failLoad = AccountStorage.failSave = false;
		UFE.completedWorlds = UFE.defeatedCharactersInCurrentWorld = 0;
		UFE.currentScreenName = null;
		CharacterManager roster = null;
		Host.Build(() =>
		{
			Managers(guest);
			// The roster is disabled, so its own start never runs; its character list is filled
			// here instead.
			roster = Make("CharacterManager", null, typeof(CharacterManager), typeof(DontDestroyOnLoad)).GetComponent<CharacterManager>();
			roster.enabled = false;
			roster.characters = new List<Character>();
			// One Character per roster slot, with index equal to its list position, so
			// roster.characters[1] is hero 1.
			for (int i = 0; i < CharacterCount; i++)
			{
				Character c = Make("Hero" + i, roster.transform, typeof(Character)).GetComponent<Character>();
				c.index = i;
				roster.characters.Add(c);
			}
		});
		return roster;
	}

	/// The TrainingRoom's UFE canvas with the EnergyChecker (its energy panel prefab) and the credits screen prefab.
	protected static void Checker()
	{
		// A fresh GlobalInfo replaces any config left by an earlier test before the credits screen
		// prefab is attached.
		UFE.config = ScriptableObject.CreateInstance<GlobalInfo>();
		UFE.config.gameGUI.creditsScreen = Host.NewPrefab("CreditsScreen", p => p.AddComponent<CreditsScreen>()).GetComponent<CreditsScreen>();
		GameObject panel = Host.NewPrefab("EnergyPanel", p =>
		{
			p.AddComponent<EnergyPanel>();
			// The panel prefab carries an Options/Video button beneath it for the panel's code to
			// find.
			Make("Video", Make("Options", p.transform).transform, typeof(Button));
		});
		Host.Build(() =>
		{
			// Panel looks up the spawned panel at Canvas/EnergyPanel(Clone), so the tests expect
			// the checker to parent it under this Canvas.
			Make("Canvas", Make("CanvasGroup", null).transform, typeof(Canvas));
			Make("EnergyChecker", null, typeof(EnergyChecker)).GetComponent<EnergyChecker>().energyPanelPrefab = panel;
		});
	}

	protected static GameObject Panel() { return GameObject.Find("Canvas/EnergyPanel(Clone)"); }

	/// <summary>
	/// Reads the current playerData, lets change edit it, and applies the result to the game, so a
	/// test can see what loading one field does.
	/// </summary>
	protected static void Apply(Func<PlayerData, PlayerData> change)
	{
		PlayerDataManager.Instance.UpdateGameWithPlayerData(change(PlayerDataManager.playerData));
	}
}

public class EconomyTests : EconomyTest
{
	/// <summary>
	/// Writes a value derived from v into every field State reads, so v = 1 and v = 0 give
	/// different states. For v = 1: energy 6 of 20, plutonium 61, punch move 3, kick move 4, move 6
	/// unlocked. For v = 0: energy 5 of 10, both equipped moves -1, move 6 locked.
	/// </summary>
	static void SetGame(CharacterManager roster, int v)
	{
		ResourcesManager.MaxEnergy = 10 + 10 * v;
		ResourcesManager.Energy = 5 + v;
		ResourcesManager.Plutonium = 60 + v;
		ResourcesManager.Gold = 500 + v;
		ResourcesManager.XP = v;
		// Ads-free is on only for v = 1, so the saved state and the overwritten state differ in
		// this flag as well.
		if (v == 1) AdsManager.Instance.EnableAdsFree(); else AdsManager.Instance.DisableAdsFree();
		Character c = roster.characters[1];
		c.level = 3 * v;
		c.attackLevel = v;
		c.defenseLevel = 2 * v;
		c.velocityLevel = 3 * v;
		c.equippedPunchMove = 4 * v - 1;
		c.equippedKickMove = 5 * v - 1;
		c.unlockedMoves[6] = v == 1;
		UFE.completedWorlds = 2 * v;
		UFE.defeatedCharactersInCurrentWorld = 3 * v;
		// The timestamps differ by v: the energy timestamp is v ms older, the daily event day is v
		// days earlier, and the video day is v days later.
		UnityEngine.Object.FindObjectOfType<EnergyRestoration>().lastIncreaseTimeMillis = Now - 60000 - v;
		DailyEventRestoration.lastDailyEventDaySinceEpoch = Today - v;
		VideosToWatchRestoration.lastRestorationSinceEpoch = Today + v;
	}

	static string State(CharacterManager roster)
	{
		Character c = roster.characters[1];
		// All fields are joined into one string so that a single Equal compares them all;
		// unlockedMoves becomes a row of 0/1 digits.
		return string.Join(" ", ResourcesManager.Energy, ResourcesManager.MaxEnergy, ResourcesManager.Plutonium, ResourcesManager.Gold,
			ResourcesManager.XP, AdsManager.Instance.isAdsFreeEnabled, c.level, c.attackLevel, c.defenseLevel, c.velocityLevel,
			c.equippedPunchMove, c.equippedKickMove, string.Concat(c.unlockedMoves.Select(m => m ? 1 : 0)), UFE.completedWorlds,
			UFE.defeatedCharactersInCurrentWorld, UnityEngine.Object.FindObjectOfType<EnergyRestoration>().lastIncreaseTimeMillis,
			DailyEventRestoration.lastDailyEventDaySinceEpoch, VideosToWatchRestoration.lastRestorationSinceEpoch);
	}

	[Fact]
	public void CheatsSaveAndLoadAndTheFirstAplierRestoreEveryField()
	{
		CharacterManager roster = Game();
		GameObject cheats = null;
		Host.Build(() => cheats = Make("Cheats", null, typeof(Cheats)));
		SetGame(roster, 1);
		string saved = State(roster);
		// Game defaults to guest mode, so SaveGame is expected to write GuestSave.
		cheats.SendMessage("SaveGame");
		Assert.True(File.Exists(GuestSave));

		// The overwrite must change the state, or the LoadGame assert below would pass without
		// restoring anything.
		SetGame(roster, 0);
		Assert.NotEqual(saved, State(roster));
		cheats.SendMessage("LoadGame");
		Assert.Equal(saved, State(roster));

		SetGame(roster, 0);
		// After one frame the applier has loaded the save back into the game, and it can no longer
		// be found by name.
		Host.Build(() => Make("Aplier", null, typeof(PlayerDataFirstAplier)));
		Host.RunFrames(1);
		Assert.Equal(saved, State(roster));
		Assert.Null(GameObject.Find("Aplier"));
	}

	[Theory]
	[InlineData(null, 2)]
	[InlineData("<PlayerData><energy>x", 1)]
	public void LoadGivesEmptyWithoutSaveAndErrorForAnUnreadableOne(string file, int code)
	{
		Game();
		// A null file leaves no save (code 2); the truncated XML gives code 1.
		if (file != null) File.WriteAllText(GuestSave, file);
		int result = -1;
		// The callback has to run before LoadPlayerData returns, because result is checked right
		// after the call.
		PlayerDataManager.Instance.LoadPlayerData(r => result = r);
		Assert.Equal(code, result);
	}

	/// account: the account's saved plutonium (-1: no account save); fail: the account step that fails.
	[Theory]
	[InlineData(5, "", true, 100)]
	[InlineData(500, "", true, 500)]
	[InlineData(-1, "", true, 100)]
	[InlineData(5, "login", false, 100)]
	[InlineData(5, "load", false, 100)]
	[InlineData(5, "save", false, 100)]
	public void MigrationKeepsTheWorthierDataOrRestoresTheGuest(int account, string fail, bool migrated, int plutonium)
	{
		// In non-guest mode BuildAndSavePlayerData writes the account save, here with account
		// plutonium.
		Game(guest: false);
		if (account >= 0)
		{
			ResourcesManager.Plutonium = account;
			PlayerDataManager.Instance.BuildAndSavePlayerData();
		}
		IdentityServicesManagerSwitcher switcher = IdentityServicesManagerSwitcher.Instance;
		switcher.PickGuestServices();
		switcher.androidServices = switcher.androidGuestServices; // another platform's packet: this build is standalone
		// The guest has 100 plutonium. With account 5 the guest's 100 is kept, with account 500
		// the 500 is kept, and with no account save the 100 is kept. If login, load or save fails,
		// migration reports false and the game stays a guest with 100.
		ResourcesManager.Plutonium = 100;
		AccountLogin.fail = fail == "login";
		AccountStorage.failLoad = fail == "load";
		AccountStorage.failSave = fail == "save";
		bool? result = null;
		// The handler is attached before the call and checked right after, so completion is
		// expected to be reported synchronously.
		switcher.OnMigrationComplete += r => result = r;
		switcher.MigrateGuestToAuthenticated();

		Assert.Equal(migrated, result);
		Assert.Equal(!migrated, IdentityServicesManager.Instance.IsGuest);
		Assert.Equal(plutonium, ResourcesManager.Plutonium);
		if (migrated) Assert.Equal(plutonium, PlayerDataManager.playerData.plutonium);
	}

	[Fact]
	public void UnlocksReportTheCountToTheFiveAchievementsAndTheViewsAreAsked()
	{
		Game();
		GameObject ui = null;
		Host.Build(() => ui = Make("UI", null, typeof(Cheats), typeof(GoToAchievementsUI)));
		ui.SendMessage("UnlockAllCharacters");
		Dictionary<string, int> progress = GameObject.Find("GuestServices").GetComponent<GuestAchievements>().progress;
		string[] ids = { AchievementIds.superHeroGang, AchievementIds.superHeroSquad, AchievementIds.superHeroPlatoon,
			AchievementIds.superHeroArmy, AchievementIds.superHeroNation };
		// Unlocking every character reports progress 5, 10, 20, 30 and 36 to the five squad-size
		// achievements on the guest achievements service.
		Assert.Equal("5 10 20 30 36", string.Join(" ", ids.Select(id => progress[id])));

		ui.SendMessage("OpenAchievementsGUI");
		ui.SendMessage("ShowSavedGamesGUI");
		Assert.Contains("Achievement superHeroNation: 36", Host.Log);
		Assert.Contains("Guest saved game: " + GuestSave, Host.Log);
	}

	/// <summary>
	/// Text of the first Text component on the object found at path.
	/// </summary>
	static string Text(string path) { return GameObject.Find(path).GetComponent<Text>().text; }

	[Fact]
	public void EveryDisplayFollowsTheCheatsChanges()
	{
		Game();
		GameObject hud = null;
		Host.Build(() =>
		{
			hud = Make("HUD", null, typeof(Cheats));
			foreach (Type t in new[] { typeof(EnergyChangeHandler), typeof(GoldChangeHandler), typeof(PlutoChangeHandler),
				typeof(PlutoChangeHandler1), typeof(MaxEnergyChangeHandler) })
				Make(t.Name, hud.transform, typeof(Text), t);
			Transform bar = Make("Bar", hud.transform, typeof(EneryBarPanel)).transform;
			Label(bar, "EnergyText");
			Label(bar, "MaxEnergyText");
			Make("EnergySlider", bar, typeof(Slider));
			Label(Make("Debug", hud.transform, typeof(ResourcesDebug)).transform, "Text");
		});
		// One frame lets the handlers start and show the initial energy of 10.
		Host.RunFrames(1);
		Assert.Equal("10", Text("EnergyChangeHandler"));
		foreach (string cheat in new[] { "GiveGold", "GivePlutonium", "GiveXP", "DecreaseEnergy", "DecreaseEnergy", "GiveEnergy" })
			hud.SendMessage(cheat);
		// No frame runs after these changes, so every display is expected to update as soon as the
		// value changes.
		ResourcesManager.MaxEnergy = 20;

		Assert.Equal("10 1000 10 10 20", string.Join(" ", Text("EnergyChangeHandler"), Text("GoldChangeHandler"),
			Text("PlutoChangeHandler"), Text("PlutoChangeHandler1"), Text("MaxEnergyChangeHandler")));
		// The energy bar shows 10/20 here, and its slider holds 10/20 = 0.5.
		Assert.Equal("10/20", Text("Bar/EnergyText") + "/" + Text("Bar/MaxEnergyText"));
		Assert.Equal(0.5f, GameObject.Find("Bar/EnergySlider").GetComponent<Slider>().value);
		Assert.Equal("Plutonium: 10 Gold: 1000 XP: 10 Energy: 10 Videos: 0 ", Text("Debug/Text"));
	}

	[Theory]
	[InlineData(8, true)]
	[InlineData(9, false)]
	public void TheBarClickOpensTheEnergyPanelOnlyWhenACombatMoreFits(int energy, bool opens)
	{
		Game();
		Checker();
		GameObject bar = null;
		Host.Build(() =>
		{
			bar = Make("Bar", null, typeof(EneryBarPanel));
			foreach (string label in new[] { "EnergyText", "MaxEnergyText" }) Label(bar.transform, label);
			Make("EnergySlider", bar.transform, typeof(Slider));
		});
		// With a maximum of 10, a click at energy 8 opens the panel and at energy 9 it does not.
		ResourcesManager.Energy = energy;
		bar.SendMessage("OnClick");
		Assert.Equal(opens, Panel() != null);
	}

	[Theory]
	[InlineData(17, 3, 2)]
	[InlineData(501, 10, 0)]
	public void EnergyCatchesUpOnePointPerFiveMinutesOrFillsAfter500(int minutesOld, int energy, int minutesCarried)
	{
		Game();
		ResourcesManager.Energy = 0;
		// Energy is loaded as 0 with a timestamp minutesOld minutes back.
		Apply(d => { d.energy = 0; d.lastEnergyIncreaseTimeStamp = Now - minutesOld * 60000L; return d; });
		Assert.Equal(energy, ResourcesManager.Energy);
		// At 17 minutes, 3 points are restored for 15 minutes and the leftover 2 minutes stay in
		// the timestamp. At 501 minutes energy fills to 10 and nothing is carried. The division
		// truncates to whole minutes.
		Assert.Equal(minutesCarried, (Now - PlayerDataManager.Instance.BuildPlayerDataFromGame().lastEnergyIncreaseTimeStamp) / 60000);
	}

	[Fact]
	public void ShopItemsFollowPricesBalancesPurchasesAndSignIn()
	{
		Game();
		var items = new Dictionary<string, GameObject>();
		Host.Build(() =>
		{
			IAPManager shop = Make("IAPManager", null, typeof(IAPManager)).GetComponent<IAPManager>();
			foreach (var (id, type, prices) in new[] { ("energy", typeof(EnergyShopItem), new[] { 1, 100 }),
				("max_energy_1", typeof(MaxEnergyShopItem), new[] { 20 }), ("max_energy_2", typeof(MaxEnergyShopItem), new[] { 40 }),
				("xp", typeof(xpShopItem), new[] { 10 }), ("plutonium", typeof(PlutoniumShopItem), new int[0]) })
			{
				shop.products.Add(new IAPObject { id = id, virtualPrice = prices.Select(a => new IAPCurrency { amount = a }).ToList() });
				GameObject item = items[id] = Make(id, null, typeof(Button), typeof(ShopItemStatus), typeof(IAPItem));
				item.GetComponent<IAPItem>().productId = id;
				Make("Lock", Make("BlockPanel", item.transform).transform);
				item.AddComponent(type);
			}
		});
		// Each item shows open when its button is enabled, locked when its Lock child is active,
		// and unable otherwise.
		Func<string> states = () => string.Join(" ", items.Values.Select(i => i.GetComponent<Button>().enabled ? "open"
			: i.transform.Find("BlockPanel/Lock").gameObject.activeSelf ? "locked" : "unable"));
		ResourcesManager.Gold = 50;
		ResourcesManager.Plutonium = 15;
		Host.RunFrames(1);
		// With plutonium 15, the 10-priced xp item is open, the 20-priced max_energy_1 is unable,
		// and max_energy_2 is locked.
		Assert.Equal("unable unable locked open unable", states());

		ResourcesManager.Gold = 200;
		Assert.Equal("unable unable locked open unable", states());
		ResourcesManager.Energy = 5;
		ResourcesManager.Plutonium = 20;
		// Energy below the maximum and plutonium 20 open both the energy item and max_energy_1.
		Assert.Equal("open open locked open unable", states());
		DBManager.SetToPurchased("max_energy_1");
		ResourcesManager.MaxEnergy = 20;
		// Once max_energy_1 is bought it becomes unable, and max_energy_2 unlocks but is unable at
		// plutonium 20 against its price of 40.
		Assert.Equal("open open unable open unable", states());
		ResourcesManager.Plutonium = 5;
		IdentityServicesManagerSwitcher.Instance.PickAuthenticatedServices();
		IdentityServicesManager.Instance.LogIn();
		Host.RunFrames(1);
		// After signing in, the plutonium item opens, while at plutonium 5 the xp item becomes
		// unable.
		Assert.Equal("open unable unable unable open", states());
	}

	[Theory]
	[InlineData(0, 10, false, false)]
	[InlineData(1, 20, true, false)]
	[InlineData(2, 30, true, true)]
	public void MaxEnergyLevelMapsToMaxAndPurchaseFlagsBothWays(int level, int max, bool first, bool second)
	{
		Game();
		// Both flags are set first, so level 0 must clear them; the mapping is asserted in both
		// directions.
		DBManager.SetToPurchased("max_energy_1");
		DBManager.SetToPurchased("max_energy_2");
		Apply(d => { d.maxEnergyLevel = level; return d; });
		Assert.Equal(max, ResourcesManager.MaxEnergy);
		Assert.Equal(first, DBManager.isPurchased("max_energy_1"));
		Assert.Equal(second, DBManager.isPurchased("max_energy_2"));
		// Building the player data from the game must give back the same level.
		Assert.Equal(level, PlayerDataManager.Instance.BuildPlayerDataFromGame().maxEnergyLevel);
	}

	[Fact]
	public void DailyEventOpensOnALaterDayAndTheMenuClickRecordsTodaySavesAndLoadsIt()
	{
		Game();
		int loads = 0;
		Host.RegisterScene("DailyEvent", () => loads++);
		GameObject menu = null;
		Image image = null;
		Host.Build(() =>
		{
			menu = Make("MainMenu", null, typeof(DefaultMainMenuScreen), typeof(AuxMainMenu), typeof(DontDestroyOnLoad));
			image = Make("Image", Make("DailyEventButton", menu.transform, typeof(DailyEventButton)).transform, typeof(Image)).GetComponent<Image>();
		});
		// The button image is hidden when the event was already recorded today and shown when it
		// was recorded yesterday.
		Apply(d => { d.lastDailyEventDaySinceEpoch = Today; return d; });
		Assert.False(image.enabled);
		Apply(d => { d.lastDailyEventDaySinceEpoch = Today - 1; return d; });
		Assert.True(image.enabled);

		// GoToDailyEvent loads the scene one frame later without recording the day, so the image
		// stays shown.
		menu.SendMessage("GoToDailyEvent");
		Host.RunFrames(1);
		Assert.Equal(1, loads);
		Assert.True(image.enabled);

		// The click hides the image, records Today, writes it to the guest save, and loads the
		// scene after a frame.
		menu.SendMessage("OnDailyEventButtonClick");
		Assert.False(image.enabled);
		Assert.Equal(Today, PlayerDataManager.playerData.lastDailyEventDaySinceEpoch);
		Assert.Contains("<lastDailyEventDaySinceEpoch>" + Today + "<", File.ReadAllText(GuestSave));
		Host.RunFrames(1);
		Assert.Equal(2, loads);
	}

	[Fact]
	public void ALaterDayRestoresTheVideosToWatchAndTheDayIsSaved()
	{
		Game();
		// No restoration happens on the same day; yesterday's day restores 5 videos and moves the
		// stored day to Today.
		Apply(d => { d.lastVideoRestorationSinceEpoch = Today; return d; });
		Assert.Equal(0, ResourcesManager.VideosToWatch);
		Apply(d => { d.lastVideoRestorationSinceEpoch = Today - 1; return d; });
		Assert.Equal(5, ResourcesManager.VideosToWatch);
		Assert.Equal(Today, PlayerDataManager.Instance.BuildPlayerDataFromGame().lastVideoRestorationSinceEpoch);
	}
}
