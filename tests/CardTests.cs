/*
 * Tests of portraits, collection cards, the showcase's detail view, attribute upgrades and combo
 * moves, each run on a booted game. Boot fills UFE's config with a small roster, registers the
 * prefabs and the Start and LoadingAsync scenes, builds Multilenguaje to start the chain, then
 * lets the test edit PlayerDataManager.playerData after one frame and waits for LoadingAsync's
 * canvas. At builds every object path the scripts look up, both in prefabs and in scenes, creating
 * only what is absent. Show opens the credits screen and clicks one grid card; tests then check UI
 * text, PlayerPrefs and manager state. Any host override must be set before Boot for the boot's
 * own downloads to see it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameScenes;

/// Portraits, cards, the showcase's detail view, attribute upgrades and combo moves, after the boot chain
/// (language scene → Start → LoadingAsync) and with the showcase opened as UFE opens it.
public class CardTests : GameTest
{
	/// <summary>
	/// Grid ends in "Image (" so callers append the index and ")": Grid + 1 + ")" names the card
	/// "Image (1)". Big has no trailing slash, so children are added as Big + "/Card".
	/// </summary>
	internal const string Screen = "CanvasGroup/Canvas/CreditsScreen(Clone)/", Detail = Screen + "PanelDetalleCarta/",
		Big = Detail + "UpgradesPanel/ImagenGrande", Grid = Screen + "CollectionPanel/CharactersPanel/ScrollView/Grid/Image (";

	/// An object at path under parent (null: from a root), made as needed, with the components added to its leaf.
	internal static GameObject At(Transform parent, string path, params Type[] components)
	{
		// A null parent means the first segment is looked up among root objects; later segments
		// are direct children of the previous one.
		Transform t = parent;
		// Each missing segment is made under the current transform: At(null, "CanvasGroup/Canvas")
		// makes both objects if neither exists, or only Canvas if CanvasGroup is already a root.
		foreach (string part in path.Split('/'))
			t = (t == null ? GameObject.Find("/" + part)?.transform : t.Find(part)) ?? Make(part, t).transform;
		// Components go on the leaf only and are added on every call, so calling At twice with
		// components on one path adds them twice.
		foreach (Type c in components) t.gameObject.AddComponent(c);
		return t.gameObject;
	}

	internal static T Get<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }

	/// <summary>
	/// Portrait(2) is dataPath/DownloadedPortraits/2.png, the file the boot's download chain writes
	/// and the menu reads.
	/// </summary>
	internal string Portrait(int i) { return Path.Combine(dataPath, "DownloadedPortraits", i + ".png"); }

	/// A portrait of the given size already on disk for character i.
	void OnDisk(int i, int width, int height)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(Portrait(i)));
		// A blank texture of a chosen size, so a file that was already on disk (8 wide) can be
		// told from a downloaded one (4 wide) or the roster's small picture (2 wide).
		File.WriteAllBytes(Portrait(i), new Texture2D(width, height).EncodeToPNG());
	}

	/// <summary>
	/// Taking the data by ref lets the lambda write straight into the static field, which also
	/// holds if PlayerData is a value type.
	/// </summary>
	internal delegate void Save(ref PlayerData data);

	/// UFE's roster (HeroN, age N, a 2x2 small picture, moves Combo0..2), then the boot: the language scene's
	/// Multilenguaje loads Start (managers with guest services, portrait objects, CharacterManager with a Character per
	/// hero, the combo manager); save edits the player data PlayerDataManager made before CharacterManager applies it;
	/// LoadingAsync stands for the battle scene holding UFE's canvas.
	internal static void Boot(Save save, int count = 3)
	{
		// Three fresh MoveInfo assets named Combo0..Combo2; called once per character and once for
		// the combo manager, so none of them share instances.
		MoveInfo[] Moves() { var m = new MoveInfo[3]; for (int i = 0; i < 3; i++) { m[i] = ScriptableObject.CreateInstance<MoveInfo>(); m[i].moveName = "Combo" + i; } return m; }
		UFE.config = ScriptableObject.CreateInstance<GlobalInfo>();
		// count defaults to 3, so the roster, the grid and the CharacterManager's list all have
		// indices 0..2.
		UFE.config.characters = new CharacterInfo[count];
		for (int i = 0; i < count; i++)
		{
			CharacterInfo info = UFE.config.characters[i] = ScriptableObject.CreateInstance<CharacterInfo>();
			info.characterName = "Hero" + i; info.age = i; info.profilePictureSmall = new Texture2D(2, 2);
			info.moves = new[] { new MoveSetData { attackMoves = Moves() } };
		}
		// Button names matching punchButtonName and kickButtonName set on the combo manager, so
		// the combo test can read the engine buttons these inputs are given.
		UFE.config.player1_Inputs = new[] { new InputReferences { inputButtonName = "Punch" }, new InputReferences { inputButtonName = "Kick" } };
		UFE.config.gameGUI.creditsScreen = CreditsScreenPrefab(count);
		Host.RegisterPrefab("LoadingPanel", Host.NewPrefab("LoadingPanel", p => At(p.transform, "FirstLoadText")));
		Host.RegisterPrefab("EfectoCarta", Host.NewPrefab("EfectoCarta"));
		// The body runs when Start loads, building the objects that scene's boot needs.
		Host.RegisterScene("Start", () =>
		{
			Managers(true);
			// ReadFromText is looked up by name in Card's assembly; the DownloadImage child
			// carries the portrait downloader.
			At(At(null, "Portraits", typeof(Card).Assembly.GetType("ReadFromText"), typeof(AssetBundleAdapter)).transform, "DownloadImage", typeof(DownloadImage));
			GameObject manager = At(null, "CharacterManager", typeof(DontDestroyOnLoad), typeof(AudioSource), typeof(CharacterManager));
			var characters = new List<Character>();
			for (int i = 0; i < count; i++) characters.Add(At(manager.transform, "Hero" + i, typeof(Character)).GetComponent<Character>());
			// Indices follow list position, so Hero0..Hero2 get 0..2 and line up with
			// UFE.config.characters.
			characters.ForEach(c => c.index = characters.IndexOf(c));
			manager.GetComponent<CharacterManager>().characters = characters;
			ComboMovesManager combos = At(null, "Combos", typeof(DontDestroyOnLoad), typeof(ComboMovesManager)).GetComponent<ComboMovesManager>();
			combos.combos = Moves(); combos.punchButtonName = "Punch"; combos.kickButtonName = "Kick";
			// Defaults Button1/Button2 and combo buttons Button3/Button4; the combo test expects
			// an input to switch between these pairs as combos are equipped and unequipped.
			combos.defaultPunchButton = ButtonPress.Button1; combos.defaultKickButton = ButtonPress.Button2;
			combos.comboPunchButton = ButtonPress.Button3; combos.comboKickButton = ButtonPress.Button4;
		});
		// LoadingAsync holds only CanvasGroup/Canvas, so its appearance marks the end of the chain
		// and is what Boot waits for.
		Host.RegisterScene("LoadingAsync", () => At(null, "CanvasGroup/Canvas"));
		// FIRST_RUN "no" takes the later-run path, so the boot does not enter the first-run
		// tutorial.
		PlayerPrefs.SetString("FIRST_RUN", "no");
		Host.Build(() => At(null, "Multilenguaje", typeof(DontDestroyOnLoad), typeof(Multilenguaje)));
		Host.RunFrames(1);
		// Runs after the first frame, once PlayerDataManager has made its data, so the edit lands
		// on the live data rather than being overwritten by it.
		save(ref PlayerDataManager.playerData);
		Assert.True(RunUntil(() => GameObject.Find("CanvasGroup/Canvas") != null));
	}

	/// The CreditsScreen prefab, holding what the scripts look up: the reward panel, the collection grid of cards,
	/// the detail panel (name, big card with its souls text, attribute rows, combos tab, tab buttons) and the detail view.
	static CreditsScreen CreditsScreenPrefab(int count)
	{
		return Host.NewPrefab("CreditsScreen", s =>
		{
			s.AddComponent<CreditsScreen>(); s.AddComponent<CheckPlayerPrefs>();
			// Inactive at first; the showcase test treats its being found as the reward having
			// been shown.
			At(s.transform, "RewardPanel").SetActive(false); // hidden until shown
			// At works relative to the prefab, so the screen prefix is cut off: card 1 lands at
			// CollectionPanel/CharactersPanel/ScrollView/Grid/Image (1), with indice 1 tying it to
			// character 1.
			for (int i = 0; i < count; i++) Face(At(s.transform, Grid.Substring(Screen.Length) + i + ")")).indice = i;
			Transform detail = At(s.transform, "PanelDetalleCarta", typeof(DetailPanelNavigator)).transform;
			At(detail, "Name", typeof(Text), typeof(FillName));
			Transform upgrades = At(detail, "UpgradesPanel").transform;
			Card big = Face(At(upgrades, "ImagenGrande"));
			// Card3/Mascara/Ilustracion is the image whose sprite width shows whether the
			// downloaded portrait reached the big card.
			At(big.transform, "Card3/Mascara/Ilustracion", typeof(Image));
			// The Souls text shows the upgrade cost the soul tests read, e.g. "12" for a level 0
			// hero.
			big.t = At(upgrades, "Souls", typeof(Text)).GetComponent<Text>();
			// One row per AttributeType value, named by its ToString, which gives paths such as
			// UpgradesPanel/Attack and UpgradesPanel/Velocity.
			foreach (AttributeChangeHandler.AttributeType type in Enum.GetValues<AttributeChangeHandler.AttributeType>())
			{
				Transform row = At(upgrades, type.ToString()).transform;
				foreach (string part in new[] { "Level", "Requirement", "Complete More Text" }) At(row, part, typeof(Text));
				At(row, "Icon", typeof(Image)); At(row, "XP Icon", typeof(Image)); At(row, "Upgrade", typeof(Button));
				row.gameObject.AddComponent<AttributeChangeHandler>().attributeType = type;
			}
			GameObject combos = At(detail, "CombosPanel");
			for (int i = 0; i < 3; i++)
			{
				Transform item = At(combos.transform, "ScrollView/Grid/Combo" + i, typeof(AudioSource), typeof(AudioSource)).transform;
				At(item, "Image", typeof(Image)); At(item, "Name", typeof(Text));
				foreach (string b in new[] { "ButtonView", "ButtonBuyGold", "ButtonBuyPlutonium", "ButtonEquip", "ButtonUnequip" }) At(item, b, typeof(Button));
				// comboMoveIndex i matches Combo i from Moves, so item i buys and equips move i.
				item.gameObject.AddComponent<ComboMoveItem>().comboMoveIndex = i;
			}
			UltimateManager ultimate = combos.AddComponent<UltimateManager>();
			ultimate.comboNameStringIds = new[] { 0, 1, 2 }; ultimate.cardReference = big;
			DetailPanelNavigator tabs = detail.GetComponent<DetailPanelNavigator>();
			tabs.combosPanel = (RectTransform)combos.transform; tabs.upgradesPanel = (RectTransform)upgrades;
			tabs.buttonCombos = At(detail, "ButtonCombos", typeof(Button), typeof(Image)).GetComponent<Button>();
			tabs.buttonUpgrades = At(detail, "ButtonUpgrades", typeof(Button), typeof(Image)).GetComponent<Button>();
			VistaDetallada view = At(s.transform, "VistaDetallada", typeof(VistaDetallada)).GetComponent<VistaDetallada>();
			// Particles is where an upgrade's effect is parented; the upgrade test counts its one
			// child.
			view.ParticleParent = At(view.transform, "Particles"); view.modelo3D = At(view.transform, "Model", typeof(Animator));
		}).GetComponent<CreditsScreen>();
	}

	/// A card: Card and CardConstructor over its faces Card (with Mascara/Ilustracion) and CardLocked.
	static Card Face(GameObject card)
	{
		At(card.transform, "Card/Mascara/Ilustracion", typeof(Image)); At(card.transform, "CardLocked");
		card.AddComponent<CardConstructor>();
		return card.AddComponent<Card>();
	}

	/// Opens the showcase as the energy panel's shop button does, and clicks the collection card of character i.
	static void Show(int i)
	{
		// The shop button's entry point; one frame lets the screen's clone appear before it is
		// looked up.
		UFE.StartCreditsScreen();
		Host.RunFrames(1);
		GameObject.Find(Grid + i + ")").SendMessage("SendInfoToDownloadImage");
	}

	/// <summary>
	/// Counts as active only what GameObject.Find returns, so a hidden face or panel reads as
	/// false.
	/// </summary>
	static bool Active(string path) { return GameObject.Find(path) != null; }

	/// <summary>
	/// Gives 2 for the roster's small picture, 4 for a downloaded portrait and 8 for one of the
	/// blank files written above.
	/// </summary>
	static int Width(string path) { return Get<Image>(path).sprite?.texture.width ?? 0; } // 0 until a sprite is set

	// ---- portraits ----

	[Fact]
	public void BootDownloadsTheMissingPortraitsOfUnlockedCharacters()
	{
		// Hero 0 already has an 8x8 file; hero 1 stays locked and hero 2 has none.
		OnDisk(0, 8, 8);
		Boot((ref PlayerData save) => save.isCharacterUnlocked[0] = save.isCharacterUnlocked[2] = true);

		Assert.True(RunUntil(() => File.Exists(Portrait(2))));
		Assert.Equal(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "www/portraits/2.png")), File.ReadAllBytes(Portrait(2)));
		// The existing file is left untouched, and the locked hero 1 gets nothing.
		Assert.Equal(new Texture2D(8, 8).EncodeToPNG(), File.ReadAllBytes(Portrait(0)));
		Assert.False(File.Exists(Portrait(1)));
	}

	[Theory, InlineData(true), InlineData(false)]
	public void PortraitChainStopsAtTheFirstFailedDownload(bool hostDown)
	{
		// Port 1 makes every download fail to connect; the other case makes portrait 0's target
		// path a directory so its write fails.
		if (hostDown) Environment.SetEnvironmentVariable(Host.HostsVariable, StandInServer.HostsSetting(1));
		else Directory.CreateDirectory(Portrait(0)); // the file can't be written
		Boot((ref PlayerData save) => save.isCharacterUnlocked[0] = save.isCharacterUnlocked[2] = true);

		// Portrait 0 is first in the chain; when it fails, hero 2's is never fetched, so neither
		// file exists after 300 tries.
		Assert.False(RunUntil(() => File.Exists(Portrait(0)) || File.Exists(Portrait(2)), 300));
	}

	/// Nothing in src starts modes 1 and 2 (RequestImage.DownloadOnDemand, never started, asks for 2): run as a caller would.
	[Theory, InlineData(1, false), InlineData(2, false), InlineData(1, true), InlineData(1, false, true), InlineData(2, false, true)]
	public void BeginDownloadSetsTheImageOfItsMode(int mode, bool onDisk, bool hostDown = false)
	{
		if (onDisk) OnDisk(1, 8, 6);
		Boot((ref PlayerData save) => { });
		const string daily = "Canvas/Daily Event/CardHero(Clone)/FrontCard/";
		RequestImage request = null;
		Host.Build(() =>
		{
			At(null, daily + "Mask/Illustration", typeof(Image)); At(null, daily + "bgName/txtName", typeof(Text));
			request = At(At(null, "Before", typeof(StoryModeTextureScreen)).transform, "Portrait", typeof(Image), typeof(RequestImage)).GetComponent<RequestImage>();
			request.charIndex = 1;
		});
		Host.RunFrames(1);
		if (hostDown) Environment.SetEnvironmentVariable(Host.HostsVariable, StandInServer.HostsSetting(1));
		// Mode 1 or 2 for character 1, run as a coroutine on the requesting object.
		request.StartCoroutine(DownloadImage.Instance.BeginDownload(1, mode));

		// Only mode 1 without a file on disk targets the RequestImage's own Image; mode 2, or mode
		// 1 with a file, fills the daily event card instead.
		bool toRequest = mode == 1 && !onDisk;
		Image target = toRequest ? request.GetComponent<Image>() : Get<Image>(daily + "Mask/Illustration");
		if (hostDown) // nothing downloaded: no portrait is passed on
		{
			// The log line shows the chain reached its end for this mode even though nothing was
			// downloaded.
			Assert.True(RunUntil(() => Host.Log.Contains("returnImage " + mode)));
			Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
			Assert.Null(target.sprite);
			return;
		}
		Assert.True(RunUntil(() => target.sprite != null));
		// 8 when the 8x6 file was on disk, else 4 from the downloaded portrait.
		Assert.Equal(onDisk ? 8 : 4, target.sprite.texture.width);
		Assert.Equal(toRequest, request.GetComponent<Image>().sprite != null && request.GetComponentInParent<StoryModeTextureScreen>().skippable);
		Assert.Equal(toRequest ? "" : "Hero1", Get<Text>(daily + "bgName/txtName").text);
	}

	// ---- cards and dragon souls ----

	[Fact]
	public void BigCardUpgradeSpendsSoulsAndUnlocks()
	{
		// 20 souls against a cost of 12 for level 0 hero 1: one upgrade fits, a second does not.
		PlayerPrefs.SetInt("dragonSoulsValue", 20);
		Boot((ref PlayerData save) => save.isCharacterUnlocked[0] = true);
		Show(1);

		Assert.Equal("12", Get<Card>(Big).t.text);
		Assert.True(Active(Big + "/CardLocked") && !Active(Big + "/Card"));
		GameObject.Find(Big).SendMessage("upgrade");
		Host.RunFrames(1);
		// Unlocking lifts the hero to level 3 and 20 - 12 leaves 8 souls.
		Assert.Equal(3, CharacterManager.Instance.FindCharacter(1).level);
		Assert.Equal(8, PlayerPrefs.GetInt("dragonSoulsValue"));
		Assert.Single(GameObject.Find(Screen + "VistaDetallada/Particles").transform);
		GameObject.Find(Big).SendMessage("upgrade");
		// 8 souls is short of the next cost, so level and souls stay as they were.
		Assert.Equal(3, CharacterManager.Instance.FindCharacter(1).level);
		Assert.Equal(8, DragonSouls.Instance.dragonSouls);
		Assert.Equal(2, CharacterManager.Instance.unlock_Random_Champion()); // the one still locked
		CharacterManager.Instance.UnlockCharacter(2);
		Assert.Equal(-1, CharacterManager.Instance.unlock_Random_Champion()); // all unlocked: souls instead
		// With every hero unlocked the call returns -1 and pays souls instead: 8 + 15 = 23.
		Assert.Equal(23, DragonSouls.Instance.dragonSouls);
	}

	/// <summary>
	/// Level 0 costs 12 and goes to 3; 4 costs 24 and goes to 5; 7 costs 56 and goes to 8; at 8 the
	/// cost reads 0 and the level stays.
	/// </summary>
	[Theory, InlineData(0, 12, 3), InlineData(4, 24, 5), InlineData(7, 56, 8), InlineData(8, 0, 8)]
	public void UpgradeCostFollowsTheLevelUpToEight(int level, int cost, int next)
	{
		PlayerPrefs.SetInt("dragonSoulsValue", 100);
		Boot((ref PlayerData save) => save.isCharacterUnlocked[0] = true);
		CharacterManager.Instance.FindCharacter(0).level = level;
		Show(0);
		Host.RunFrames(10);

		Assert.Equal(cost.ToString(), Get<Card>(Big).t.text);
		GameObject.Find(Big).SendMessage("upgrade");
		Assert.Equal(next, CharacterManager.Instance.FindCharacter(0).level);
		// With 100 souls every case can pay, so the drop equals the cost shown.
		Assert.Equal(100 - cost, DragonSouls.Instance.dragonSouls);
	}

	[Fact]
	public void PickerCardsShowTheLockedFaceOrTheLevelsPanel()
	{
		// Hero 0 has attack 5 and defense 2; hero 1 stays locked.
		Boot((ref PlayerData save) => { save.isCharacterUnlocked[0] = true; save.characterAttackLevels[0] = 5; save.characterDefenseLevels[0] = 2; });
		AttributesMiniPanel mini = Host.NewPrefab("AttributesMiniPanel", p =>
		{
			AttributesMiniPanel m = p.AddComponent<AttributesMiniPanel>();
			m.attackLevelText = At(p.transform, "Attack", typeof(Text)).GetComponent<Text>(); m.attackLevelIcon = At(p.transform, "Attack/Icon", typeof(Image)).GetComponent<Image>();
			m.defenseLevelText = At(p.transform, "Defense", typeof(Text)).GetComponent<Text>(); m.defenseLevelIcon = At(p.transform, "Defense/Icon", typeof(Image)).GetComponent<Image>();
			m.velocityLevelText = At(p.transform, "Velocity", typeof(Text)).GetComponent<Text>(); m.velocityLevelIcon = At(p.transform, "Velocity/Icon", typeof(Image)).GetComponent<Image>();
		}).GetComponent<AttributesMiniPanel>();
		Host.Build(() =>
		{
			for (int i = 0; i < 2; i++)
			{
				GameObject card = At(null, "Picker" + i, typeof(Card), typeof(CardConstructor));
				// The CharacterPicker tag and indice decide which hero each picker card shows.
				card.tag = "CharacterPicker"; card.GetComponent<Card>().indice = i;
				At(card.transform, "Card"); At(card.transform, "CardLocked");
				CardConstructor builder = card.GetComponent<CardConstructor>();
				builder.Lvl_3_Image = At(card.transform, "Card/Portrait", typeof(Image)).GetComponent<Image>();
				builder.attributesMiniPanelPrefab = mini.gameObject;
			}
		});

		Assert.True(Active("Picker0/Card") && !Active("Picker0/CardLocked"));
		Assert.Equal(new[] { "5", "2", "0" }, Array.ConvertAll(new[] { "Attack", "Defense", "Velocity" }, a => Get<Text>("Picker0/AttributesMiniPanel(Clone)/" + a).text));
		// Level 5 shows in the same gold colour as a maxed attribute row; lower levels stay white.
		Assert.Equal(new Color(1f, 0.9f, 0.3f), Get<Text>("Picker0/AttributesMiniPanel(Clone)/Attack").color);
		Assert.Equal(Color.white, Get<Image>("Picker0/AttributesMiniPanel(Clone)/Defense/Icon").color);
		Assert.True(Active("Picker1/CardLocked") && !Active("Picker1/Card"));
		Assert.Null(GameObject.Find("Picker1/AttributesMiniPanel(Clone)"));
	}

	[Fact]
	public void FirstShowcaseAfterTheUpdateGrantsThirtySixSoulsOnce()
	{
		PlayerPrefs.SetInt("dragonSoulsValue", 10);
		Boot((ref PlayerData save) => { });
		// KillFirstLoad sets Rewarded to 1 and removes the FIRST_RUN that Boot set.
		Host.Build(() => At(null, "Updater", typeof(KillFirstLoad)));
		Host.RunFrames(1);
		Assert.Equal(1, PlayerPrefs.GetInt("Rewarded"));
		Assert.False(PlayerPrefs.HasKey("FIRST_RUN"));

		for (int i = 0; i < 2; i++) { Show(0); Host.RunFrames(2); Assert.Equal(i == 0, Active(Screen + "RewardPanel")); }
		// The reward panel shows only on the first opening: 10 + 36 = 46, and Rewarded drops back
		// to 0.
		Assert.Equal(46, PlayerPrefs.GetInt("dragonSoulsValue"));
		Assert.Equal(0, PlayerPrefs.GetInt("Rewarded"));
		Host.Build(() => At(null, "Debug", typeof(DebugAddSoulstones)));
		Host.RunFrames(2);
		// DebugAddSoulstones adds 2000 souls: 46 + 2000 = 2046.
		Assert.Equal(2046, PlayerPrefs.GetInt("dragonSoulsValue"));
	}

	// ---- detail view ----

	[Fact]
	public void CollectionCardOpensTheDetailViewOnItsCharacter()
	{
		// The boot's own downloads fail, so hero 1's portrait can only come from the card click
		// after the host is pointed at a live server.
		Environment.SetEnvironmentVariable(Host.HostsVariable, StandInServer.HostsSetting(1)); // the boot's download fails
		Boot((ref PlayerData save) => save.isCharacterUnlocked[0] = save.isCharacterUnlocked[1] = true);
		Environment.SetEnvironmentVariable(Host.HostsVariable, StandInServer.HostsSetting(StandInServer.Start()));
		UFE.StartCreditsScreen();
		Host.RunFrames(1);
		// Combos tab first, to show that clicking a card switches back to the upgrades tab.
		GameObject.Find(Detail.TrimEnd('/')).SendMessage("ShowCombos");
		Assert.True(Active(Detail + "CombosPanel") && !Active(Detail + "UpgradesPanel"));
		GameObject.Find(Grid + "1)").SendMessage("SendInfoToDownloadImage");

		Assert.Equal("Hero1", Get<Text>(Detail + "Name").text);
		Assert.True(Active(Detail + "UpgradesPanel") && !Active(Detail + "CombosPanel"));
		Assert.True(RunUntil(() => File.Exists(Portrait(1)) && Width(Big + "/Card3/Mascara/Ilustracion") == 4));
		// The grid card keeps the roster's small picture; only the big card gets the download.
		Assert.Same(UFE.config.characters[1].profilePictureSmall, Get<Image>(Grid + "1)/Card/Mascara/Ilustracion").sprite.texture);
	}

	// ---- attribute upgrades ----

	[Fact]
	public void UpgradeSpendsXpRaisesTheLevelAndIsSaved()
	{
		// 10 XP and 15 defeated characters; attack costs 3 then 6, leaving 10 - 3 - 6 = 1.
		Boot((ref PlayerData save) => { save.isCharacterUnlocked[0] = true; save.xp = 10; save.historyCharactersDefeated = 15; });
		Show(0);
		const string row = Detail + "UpgradesPanel/Attack/";

		for (int level = 0; level < 2; level++)
		{
			Assert.Equal(level.ToString(), Get<Text>(row + "Level").text);
			Assert.Equal((3 * (level + 1)).ToString(), Get<Text>(row + "Requirement").text);
			Assert.True(Get<Button>(row + "Upgrade").interactable);
			GameObject.Find(Screen.TrimEnd('/')).SendMessage("UpgradeAttack");
		}
		Assert.Equal(1, ResourcesManager.XP);
		Assert.Equal("2", Get<Text>(row + "Level").text);
		// At level 2 with 15 defeated the row shows the complete-more text in place of a cost, and
		// the button is off.
		Assert.True(Active(row + "Complete More Text") && !Active(row + "Requirement"));
		Assert.False(Get<Button>(row + "Upgrade").interactable);

		PlayerDataManager.Instance.BuildAndSavePlayerData();
		// The data is read back from guest.xml, where the guest services save it.
		using (FileStream file = File.OpenRead(Path.Combine(dataPath, "guest.xml")))
			Assert.Equal(2, ((PlayerData)new XmlSerializer(typeof(PlayerData)).Deserialize(file)).characterAttackLevels[0]);
	}

	/// <summary>
	/// Level 5 is maxed (gold text, no cost); level 1 with none defeated is capped (complete-more);
	/// level 1 with 15 defeated but 5 XP shows its cost of 6 with the button off.
	/// </summary>
	[Theory, InlineData(5, 60, 100, false, false), InlineData(1, 0, 100, false, true), InlineData(1, 15, 5, true, false)]
	public void RowShowsMaxLevelWorldCapOrShortXp(int level, int defeated, int xp, bool costShown, bool completeMore)
	{
		Boot((ref PlayerData save) => { save.isCharacterUnlocked[0] = true; save.characterVelocityLevels[0] = level; save.xp = xp; save.historyCharactersDefeated = defeated; });
		Show(0);
		const string row = Detail + "UpgradesPanel/Velocity/";

		Assert.Equal(level.ToString(), Get<Text>(row + "Level").text);
		Assert.Equal(level == 5 ? new Color(1f, 0.9f, 0.3f) : Color.white, Get<Text>(row + "Level").color);
		Assert.Equal(costShown, Active(row + "Requirement") && Active(row + "XP Icon"));
		Assert.Equal(completeMore, Active(row + "Complete More Text"));
		Assert.False(Get<Button>(row + "Upgrade").interactable);
	}

	// ---- combo moves ----

	[Fact]
	public void CombosAreBoughtEquippedAndAppliedToTheFighter()
	{
		// Combo 1 is owned and equipped as the kick; 1500 gold and 5 plutonium pay for the other
		// two.
		Boot((ref PlayerData save) => { save.isCharacterUnlocked[0] = true; save.unlockedMoves[0][1] = true; save.equippedKickMoves[0] = 1; save.gold = 1500; save.plutonium = 5; });
		Show(0);
		GameObject.Find(Detail.TrimEnd('/')).SendMessage("ShowCombos");
		const string item = Detail + "CombosPanel/ScrollView/Grid/Combo";
		Character hero = CharacterManager.Instance.FindCharacter(0);
		CharacterInfo info = UFE.config.characters[0];
		void Click(int i, string handler) { GameObject.Find(item + i).SendMessage(handler); }

		Assert.True(Active(item + "0/ButtonBuyGold") && Active(item + "1/ButtonUnequip") && Active(item + "2/ButtonBuyPlutonium"));
		Click(2, "OnBuyPlutoniumClick");
		Click(2, "OnEquipClick");
		// Combo 2 cost 3 plutonium, leaving 2, so combo 0 can no longer be bought with plutonium,
		// only with gold.
		Assert.True(Get<Button>(item + "0/ButtonBuyGold").interactable && !Get<Button>(item + "0/ButtonBuyPlutonium").interactable);
		Click(0, "OnBuyGoldClick");
		Click(0, "OnEquipClick");
		// Combo 0 cost 1000 gold; equipping 2 took the punch slot and 0 replaced 1 as the kick.
		Assert.Equal((500, 2, 2, 0), (ResourcesManager.Gold, ResourcesManager.Plutonium, hero.equippedPunchMove, hero.equippedKickMove));
		Assert.True(Active(item + "0/ButtonUnequip") && Active(item + "1/ButtonEquip") && Active(item + "2/ButtonUnequip"));

		CombatTests.Battle(GameMode.VersusMode, 1);
		// Only the equipped moves 0 and 2 execute on press, and both inputs are moved to the combo
		// buttons.
		Assert.Equal(new[] { true, false, true }, Array.ConvertAll(info.moves[0].attackMoves, m => m.onPressExecution));
		Assert.Equal(new[] { ButtonPress.Button3, ButtonPress.Button4 }, Array.ConvertAll(UFE.config.player1_Inputs, r => r.engineRelatedButton));
		Click(0, "OnUnequipClick");
		// The game-begin event applies the loadout again after combo 0 is unequipped.
		UFE.RaiseGameBegin(UFE.GetPlayer1(), UFE.GetPlayer2(), new StageOptions());
		Assert.Equal(-1, hero.equippedKickMove);
		Assert.Equal(new[] { false, false, true }, Array.ConvertAll(info.moves[0].attackMoves, m => m.onPressExecution));
		// With no kick combo, the kick input returns to its default Button2, while the punch keeps
		// Button3.
		Assert.Equal(new[] { ButtonPress.Button3, ButtonPress.Button2 }, Array.ConvertAll(UFE.config.player1_Inputs, r => r.engineRelatedButton));
	}
}
