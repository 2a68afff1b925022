// The small scene, UI, transform, star and selector behaviours, each built as a scene holds it and run a few frames.
using System;
using System.Collections.Generic;
using System.Linq;
using StartApp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameScenes;

/// Builders shared by BehaviourTests and BattleTests.
public abstract class SceneTest : GameTest
{
	// The objects of the test's scene by name; G makes one (parent by name), C gets a component.
	protected readonly Dictionary<string, GameObject> o = new Dictionary<string, GameObject>();
	/// <summary>
	/// Stores the new object in o under its name, replacing any earlier entry of that name:
	/// Estrellas is made twice in one test, and later lookups get the one under Other.
	/// </summary>
	protected GameObject G(string name, string parent, params Type[] t) { return o[name] = Make(name, parent == null ? null : o[parent].transform, t); }
	protected T C<T>(string name) { return o[name].GetComponent<T>(); }
	/// <summary>
	/// UFE.config is static, so each test gets a fresh GlobalInfo instead of one left behind by
	/// another test.
	/// </summary>
	protected SceneTest() { UFE.config = ScriptableObject.CreateInstance<GlobalInfo>(); }
	/// <summary>
	/// Two quaternions describe the same rotation when the absolute value of their dot product is
	/// near 1. The absolute value accepts both q and -q, which rotate alike; for example, (0,
	/// 0.7071, 0, 0.7071) against Euler(0, 90, 0) gives a dot product of 1.
	/// </summary>
	protected static bool Same(Quaternion q, float x, float y, float z)
	{
		Quaternion e = Quaternion.Euler(x, y, z);
		return Math.Abs(q.x * e.x + q.y * e.y + q.z * e.z + q.w * e.w) > 0.9999f;
	}
	protected static CharacterInfo Info(string name) { var ci = ScriptableObject.CreateInstance<CharacterInfo>(); ci.name = ci.characterName = name; return ci; }
}

public class BehaviourTests : SceneTest
{
	/// <summary>
	/// Equal to three decimal places.
	/// </summary>
	static void Near(float expected, float actual) { Assert.Equal(expected, actual, 3); }

	// A roster as the battle scenes find it: the CharacterManager kept from the roster scene (its Start ran there, so
	// it is kept from running again) with characters "A", "B"…, and UFE's config listing one CharacterInfo per character.
	Character[] Roster(params int[] levels)
	{
		// The manager is disabled as soon as it is made, so its Start does not run here.
		G("CharacterManager", null, typeof(CharacterManager)).GetComponent<CharacterManager>().enabled = false;
		// Character i is named 'A' + i, so levels (3, 6) make A at level 3 and B at level 6, both
		// children of CharacterManager.
		Character[] cs = levels.Select((l, i) => G("" + (char)('A' + i), "CharacterManager", typeof(Character)).GetComponent<Character>()).ToArray();
		for (int i = 0; i < cs.Length; i++) { cs[i].index = i; cs[i].level = levels[i]; cs[i].PortraitInGame = new Sprite(); }
		C<CharacterManager>("CharacterManager").characters = cs.ToList();
		// Each CharacterInfo takes its character's name and a 4×4 small profile picture, which the
		// Portrait image in the star test is cut from.
		UFE.config.characters = cs.Select(c => { CharacterInfo ci = Info(c.name); ci.profilePictureSmall = new Texture2D(4, 4); return ci; }).ToArray();
		return cs;
	}

	[Fact]
	public void SceneAndUiHelpersDoWhatTheySay()
	{
		Host.RegisterScene("SelMundo", () => Make("World", null));
		StartAppWrapper.adLoaded = false;
		AudioClip click = new AudioClip(), train = new AudioClip();
		Host.Build(() =>
		{
			G("Panel", null).SetActive(false);
			var show = G("Show", null, typeof(OnClickShowGO)).GetComponent<OnClickShowGO>();
			show.toShow = o["Panel"]; show.Comportamiento = OnClickShowGO.behaviour.MostrarYOcultar;
			G("Destroyer", null, typeof(DestroyIfTargetIsEnabled)).GetComponent<DestroyIfTargetIsEnabled>().target = o["Panel"];
			var load = G("Loader", null, typeof(LoadScene)).GetComponent<LoadScene>();
			load.modo = LoadScene.Modo.OnClick; load.Escena = Database.Escenas.SelMundo; load.delay = 0.5f;
			G("SoundManager", null, typeof(SoundManager)).GetComponent<SoundManager>().Click = click;
			G("Sound", null, typeof(PlaySoundCustom)).GetComponent<PlaySoundCustom>().delay = 0.1f;
			G("More", null, typeof(MoreGamesButton)).GetComponent<MoreGamesButton>().URL_Android = "http://store.example/more";
			G("Back", null, typeof(StartAppBackPlugin));
			G("SoulTut", null).SetActive(false);
			G("Tutorial", null, typeof(TutorialSoulstones)).GetComponent<TutorialSoulstones>().toShow = o["SoulTut"];
			G("Btn", null, typeof(Button)).GetComponent<Button>().interactable = false;
			G("Icon", "Btn", typeof(Image), typeof(CopyParentInteractable));
			G("Cam", null, typeof(Camera)).tag = "MainCamera";
			C<Camera>("Cam").fieldOfView = 30;
			G("Canvas", null, typeof(Canvas));
			G("Setter", "Canvas", typeof(SetCanvasNotOverlay));
			var anim = G("Loading", null, typeof(Text), typeof(LoadingTextAnim)).GetComponent<LoadingTextAnim>();
			anim.delay = 0.1f; anim.messages = new List<string> { ".", ".." };
			G("Fps", null, typeof(FPSDisplay)).GetComponent<FPSDisplay>().textDisplay = G("FpsText", null, typeof(Text)).GetComponent<Text>();
			G("Debug Messages Text", null, typeof(Text));
			G("IAP", null).tag = "IAPCanvas";
			G("Shop", "IAP").SetActive(false);
			G("Opener", null, typeof(ActivateGameobject));
			G("Weapon", null);
			G("WeaponSwitch", null, typeof(FixActivateWeapon)).GetComponent<FixActivateWeapon>().target = o["Weapon"];
			var trigger = G("Rails", null, typeof(AudioSource), typeof(TriggerActivation)).GetComponent<TriggerActivation>();
			trigger.train = C<AudioSource>("Rails"); trigger.trainSound = train;
			G("Keep", null, typeof(DontDestroyOnLoad));
		});
		var texts = new List<string>();
		for (int i = 0; i < 16; i++) { Host.RunFrames(1); texts.Add(C<Text>("Loading").text); if (i == 0) Assert.Equal("500 fps", C<Text>("FpsText").text); }
		// At 0.02 s a frame, the 0.1 s delay spans five frames, so index 5 shows the second
		// message; the first message is back by index 15.
		Assert.Equal(new[] { ".", "..", "..", "." }, new[] { texts[0], texts[5], texts[10], texts[15] }); // the wrap costs a tick
		Assert.Equal(new[] { click }, C<AudioSource>("Sound").oneShots);
		Assert.True(o["SoulTut"].activeSelf);
		Assert.Equal("no", PlayerPrefs.GetString("TUTORIAL_SOULSTONES"));
		// CopyParentInteractable gives the icon alpha 0.5 while the parent button is not
		// interactable, and 1 once it is.
		Assert.Equal(0.5f, C<Image>("Icon").color.a);
		C<Button>("Btn").interactable = true;
		Host.RunFrames(1);
		Assert.Equal(1f, C<Image>("Icon").color.a);
		Canvas canvas = C<Canvas>("Canvas");
		Assert.Equal(RenderMode.ScreenSpaceCamera, canvas.renderMode);
		Assert.Same(C<Camera>("Cam"), canvas.worldCamera);
		// By now the main camera sits at (0, 1, -10) with a 60° field of view and a 7° tilt,
		// replacing the 30° set at build time.
		Assert.Equal(new Vector3(0, 1, -10), o["Cam"].transform.position);
		Assert.Equal(60, C<Camera>("Cam").fieldOfView);
		Assert.True(Same(o["Cam"].transform.rotation, 7, 0, 0));
		Assert.Equal(new[] { train }, C<AudioSource>("Rails").oneShots);
		Collider stone = Make("Stone", null, typeof(Collider)).GetComponent<Collider>();
		Collider wagon = Make("Wagon", null, typeof(Collider)).GetComponent<Collider>();
		wagon.tag = "Train";
		// Only a collider tagged Train starts the rails' AudioSource; the untagged stone leaves it
		// silent.
		o["Rails"].SendMessage("OnTriggerEnter", stone);
		Assert.False(C<AudioSource>("Rails").isPlaying);
		o["Rails"].SendMessage("OnTriggerEnter", wagon);
		Assert.True(C<AudioSource>("Rails").isPlaying);

		// OnPress(false), a release, changes nothing. In MostrarYOcultar mode each press toggles
		// the panel, and DestroyIfTargetIsEnabled removes its own object once the panel is on.
		o["Show"].SendMessage("OnPress", false);
		Host.RunFrames(1);
		Assert.False(o["Panel"].activeSelf);
		Assert.True(o["Destroyer"]);
		o["Show"].SendMessage("OnPress", true);
		Host.RunFrames(1);
		Assert.True(o["Panel"].activeSelf);
		Assert.False(o["Destroyer"]); // its target came on
		o["Show"].SendMessage("OnPress", true);
		Assert.False(o["Panel"].activeSelf);

		o["More"].SendMessage("OnPress", true);
		Assert.Contains("OpenURL: http://store.example/more", Host.Log);
		for (int i = 0; i < 2; i++) { Input.SetKey(KeyCode.Escape, true); Host.RunFrames(1); Input.SetKey(KeyCode.Escape, false); Host.RunFrames(1); }
		Assert.Single(Host.Log, l => l == "Quit"); // the first back press went to StartApp's ad

		DebugPanel.Log("hello");
		// A message becomes a newline, a time of day as digits split by colons, then ": " and the
		// text.
		Assert.Matches(@"^\n\d+:\d+:\d+: hello$", C<Text>("Debug Messages Text").text);
		DebugPanel.Clear();
		Assert.Equal("", C<Text>("Debug Messages Text").text);

		// Activate turns on Shop, the child of the object tagged IAPCanvas; Deactivate turns off
		// the Opener's own object, not the shop.
		o["Opener"].SendMessage("Activate");
		Assert.True(o["Shop"].activeSelf);
		o["Opener"].SendMessage("Deactivate");
		Assert.False(o["Opener"].activeSelf);
		o["WeaponSwitch"].SendMessage("DisableObject");
		Assert.False(o["Weapon"].activeSelf);
		o["WeaponSwitch"].SendMessage("EnableObject");
		Assert.True(o["Weapon"].activeSelf);

		o["Loader"].SendMessage("OnPress", true);
		// The 0.5 s delay is 25 frames of 0.02 s: nothing has loaded after 24 frames, and the
		// scene is in place two frames later.
		Host.RunFrames(24);
		Assert.Equal("", Application.loadedLevelName);
		Host.RunFrames(2);
		Assert.Equal("SelMundo", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("World"));
		// DontDestroyOnLoad keeps Keep through the load, while Panel, which has no such component,
		// goes with the old scene.
		Assert.True(o["Keep"]);
		Assert.False(o["Panel"]);
	}

	[Fact]
	public void TransformBehavioursMoveTurnAndScale()
	{
		UFE.config.characters = new[] { Info("A"), Info("B"), Info("C") };
		// The key's suffix is the character index: Hero, with index 1, takes its level 4 from
		// CHAMPION_LEVEL_1.
		PlayerPrefs.SetInt("CHAMPION_LEVEL_1", 4);
		PlayerPrefs.SetInt("CHAMPION_LEVEL_2", 6); // another character's
		var fixers = new (Type script, Type renderer, float dx, Vector3 euler)[] {
			(typeof(FixRotateAxe), typeof(MeshRenderer), -1, new Vector3(0, 270, 90)),
			(typeof(FixRotateCar), typeof(MeshRenderer), -1, new Vector3(-90, 0, 0)),
			(typeof(FixRotateCar), typeof(MeshRenderer), 1, new Vector3(-90, 180, 0)),
			(typeof(FixRotateCharacter), typeof(SkinnedMeshRenderer), -1, new Vector3(-90, 0, 0)),
			(typeof(FixRotateCohete), typeof(MeshRenderer), -1, new Vector3(0, 270, 0)),
			(typeof(FixRotateFlag), typeof(MeshRenderer), -1, new Vector3(270, 90, 0)),
			(typeof(FixProjectileRotation), typeof(MeshRenderer), -1, new Vector3(0, 30, 0)) };
		Host.Build(() =>
		{
			G("Slide", null, typeof(MovingLeft)).GetComponent<MovingLeft>().velocity = 5;
			var spin = G("Spin", null, typeof(RotateGO)).GetComponent<RotateGO>();
			spin.speedY = 90; spin.saveValues = true;
			G("Wheel", null, typeof(RotateLoading)).GetComponent<RotateLoading>().speed = 0.5f;
			G("Pulse", null, typeof(ScaleOscilator));
			G("Flip", null, typeof(FlipAnim)).transform.localScale = new Vector3(2, 2, 2);
			G("Target", null);
			G("Mirror", null, typeof(CopyPosition)).GetComponent<CopyPosition>().toCopy = o["Target"].transform;
			G("Follower", null, typeof(CopyPositionOffset)).transform.position = new Vector3(0, 2, -5);
			o["Follower"].transform.eulerAngles = new Vector3(10, 0, 0);
			C<CopyPositionOffset>("Follower").toCopy = o["Target"].transform; C<CopyPositionOffset>("Follower").speed = 1;
			G("Turned", null).transform.eulerAngles = new Vector3(0, 340, 0);
			G("Lagger", null, typeof(CopyPositionOffset)).transform.eulerAngles = new Vector3(10, 0, 0);
			C<CopyPositionOffset>("Lagger").toCopy = o["Turned"].transform; C<CopyPositionOffset>("Lagger").speed = 0.5f;
			G("Zero", null, typeof(changeScale));
			var grid = G("Grid", null, typeof(Grid3D)).GetComponent<Grid3D>();
			grid.width = 2; grid.height = 1; grid.maxRow = 3; grid.Sort = true;
			for (int i = 0; i < 4; i++) G("Cell" + i, "Grid");
			G("Street", null);
			G("House", null).transform.position = new Vector3(1, 0, 0);
			var place = G("Placer", null, typeof(BuildingsPlaceFix)).GetComponent<BuildingsPlaceFix>();
			place.buildings = new[] { o["House"].transform }; place.newParent = o["Street"].transform; place.backwardsOffset = 5;
			G("ArrowDown", null, typeof(FixArrowRotation)).GetComponent<FixArrowRotation>().arrowDown = true;
			G("ArrowUp", null, typeof(FixArrowRotation));
			G("Spark", null);
			G("Thrower", null, typeof(FixParticleRotation)).GetComponent<FixParticleRotation>().particleEffect = o["Spark"];
			for (int i = 0; i < fixers.Length; i++) G("Fix" + i, null, fixers[i].renderer, fixers[i].script);
			var shot = C<FixProjectileRotation>("Fix6");
			shot.rotationToRight = 30; shot.rotationToLeft = 150;
			G("MainCam", null, typeof(Camera), typeof(CamaraFarPlane)).tag = "MainCamera";
			C<Camera>("MainCam").farClipPlane = 10;
			G("Aux", null, typeof(Camera), typeof(AuxCode)).GetComponent<Camera>().farClipPlane = 20;
			G("Shadows", null, typeof(FixPCShadows));
			G("Sun", "Shadows", typeof(Light));
			G("AA", null, typeof(AntialiasOnOff));
			G("Bow", null); G("BackBow", null);
			var bow = G("Archer", null, typeof(DisableBow)).GetComponent<DisableBow>();
			bow.bowToDisable = o["Bow"]; bow.backBow = o["BackBow"];
			G("Hero", null, typeof(Character), typeof(FixPlayerPrefs)).GetComponent<Character>().index = 1;
		});
		Assert.False(C<Grid3D>("Grid").Sort); // Awake clears the trigger
		Assert.Equal(Vector3.zero, o["Zero"].transform.localScale);
		Assert.Same(o["Street"].transform, o["House"].transform.parent);
		// BuildingsPlaceFix moved House under Street and pushed it backwardsOffset 5 along z, so
		// (1, 0, 0) became (1, 0, 5).
		Assert.Equal(new Vector3(1, 0, 5), o["House"].transform.position);
		Assert.Equal(16, QualitySettings.antiAliasing);
		Assert.Equal(4, C<Character>("Hero").level);
		// Every fixer's renderer starts off; the frames below turn each one back on.
		Assert.All(fixers.Select((f, i) => o["Fix" + i].GetComponent<Renderer>()), r => Assert.False(r.enabled));
		C<Grid3D>("Grid").Sort = true;
		Host.RunFrames(1);
		// 350 is half way from 0 to 340 the short way round: the gap is -20°, and half of it is
		// -10°.
		Assert.True(Same(o["Lagger"].transform.rotation, 10, 350, 0)); // half way, across 0/360
		Host.RunFrames(9);
		// Each fixer is moved to its dx side of x = 0 before the frames run; the FixRotateCar pair
		// shows the side choosing the rotation, y 0 at -1 and 180 at +1.
		for (int i = 0; i < fixers.Length; i++) o["Fix" + i].transform.position = new Vector3(fixers[i].dx, 0, 0);
		o["Target"].transform.position = new Vector3(3, 0, 0);
		Host.RunFrames(40);
		// MovingLeft at velocity 5, over the 1 + 9 + 40 = 50 frames of 0.02 s run so far, has
		// moved -5 in x.
		Near(-5 * 0.02f * 50, o["Slide"].transform.localPosition.x);
		Assert.True(Same(o["Spin"].transform.rotation, 0, 90, 0));
		// The saved speed's key joins the field name and the object name with a plus sign.
		Assert.Equal(90f, PlayerPrefs.GetFloat("key_rotate_speedY+Spin"));
		Assert.True(Same(o["Wheel"].transform.rotation, 0, 0, 250));
		Near(1.1f + 0.1f * (float)Math.Sin(Time.time), o["Pulse"].transform.localScale.x);
		Assert.Equal(new Vector3(-1, 1, 1), o["Flip"].transform.localScale);
		Assert.Equal(Vector3.zero, o["Mirror"].transform.position); // copies in the editor only
		// The follower keeps its starting offset (0, 2, -5) from the target, so the target's move
		// to (3, 0, 0) puts it at (3, 2, -5).
		Assert.Equal(new Vector3(3, 2, -5), o["Follower"].transform.position);
		Assert.True(Same(o["Follower"].transform.rotation, 10, 0, 0));
		Assert.True(Same(o["Lagger"].transform.rotation, 10, 340, 0)); // the start offset kept at speed 0.5
		// Cells go three to a row, 2 (the width) apart in x; the fourth starts a new row one
		// height (1) along z.
		Assert.Equal(new[] { new Vector3(0, 0, 0), new Vector3(2, 0, 0), new Vector3(4, 0, 0), new Vector3(0, 0, 1) },
			Enumerable.Range(0, 4).Select(i => o["Cell" + i].transform.localPosition));
		Assert.True(Same(o["ArrowDown"].transform.localRotation, 5, 90, 0));
		Assert.True(Same(o["ArrowUp"].transform.localRotation, -5, 90, 0));
		for (int i = 0; i < fixers.Length; i++)
		{
			Assert.True(o["Fix" + i].GetComponent<Renderer>().enabled);
			Assert.True(Same(o["Fix" + i].transform.rotation, fixers[i].euler.x, fixers[i].euler.y, fixers[i].euler.z), fixers[i].script.Name);
		}
		o["Thrower"].SendMessage("RotateParticle");
		// The spark's rotation follows the thrower's facing: y -90 at the default facing, +90 when
		// the thrower is turned to 180.
		Assert.True(Same(o["Spark"].transform.rotation, 0, -90, -90));
		o["Thrower"].transform.eulerAngles = new Vector3(0, 180, 0);
		o["Thrower"].SendMessage("RotateParticle");
		Assert.True(Same(o["Spark"].transform.rotation, 0, 90, -90));
		Assert.Equal(1000, C<Camera>("MainCam").farClipPlane);
		Assert.Equal(1000, C<Camera>("Aux").farClipPlane);
		Assert.Equal(LightShadows.Hard, C<Light>("Sun").shadows);
		Assert.Equal(0.85f, C<Light>("Sun").intensity);
		Assert.True(Same(o["Sun"].transform.rotation, 40, 200, 0));
		Assert.True(o["Bow"].activeSelf && !o["BackBow"].activeSelf);
		Host.Build(() =>
		{
			G("Game", null); G("Bow2", null); G("BackBow2", null).SetActive(false);
			var bow2 = G("Archer2", null, typeof(DisableBow)).GetComponent<DisableBow>();
			bow2.bowToDisable = o["Bow2"]; bow2.backBow = o["BackBow2"];
		});
		Host.RunFrames(1);
		Assert.True(!o["Bow2"].activeSelf && o["BackBow2"].activeSelf); // in a battle ("Game") the bow goes on the back
		UnityEngine.Object.Destroy(o["AA"]);
		Host.RunFrames(1);
		// Destroying AntialiasOnOff's object takes anti-aliasing from 16 back to 0.
		Assert.Equal(0, QualitySettings.antiAliasing);
	}

	[Fact]
	public void StarsAndSelectorsShowTheRightItems()
	{
		Character[] roster = Roster(3, 6);
		Sprite[] pics = { new Sprite(), new Sprite() };
		Host.Build(() =>
		{
			G("Card", null, typeof(StarsConstructor));
			G("PanelEstrellas", "Card"); G("Estrellas", "PanelEstrellas");
			for (int i = 0; i < 5; i++) G("Star" + i, "Estrellas");
			G("Frame", "PanelEstrellas"); G("Off1", "Frame"); G("Other", "Card"); G("Estrellas", "Other"); G("Off2", "Estrellas");
			var dm = G("DificultadManager", null, typeof(DificultadManager)).GetComponent<DificultadManager>();
			dm.p1Level = 5; dm.p2Level = 7;
			var loading = G("LoadingStars", null, typeof(EstrellasLoading)).GetComponent<EstrellasLoading>();
			loading.player = 1; loading.Estrellas = Enumerable.Range(0, 4).Select(i => G("L" + i, "LoadingStars")).ToList();
			G("Portrait", null, typeof(Image)).GetComponent<Image>().sprite = Sprite.Create(UFE.config.characters[1].profilePictureSmall, new Rect(0, 0, 4, 4), new Vector2(.5f, .5f));
			G("PickStars", "Portrait", typeof(EstrellasSeleccion)).GetComponent<EstrellasSeleccion>().Estrellas =
				Enumerable.Range(0, 4).Select(i => G("P" + i, "PickStars")).ToList();
			G("Menu", null);
			var sel = G("Items", "Menu", typeof(ItemGameObjectSelection)).GetComponent<ItemGameObjectSelection>();
			sel.defaultGO = 1; sel.objects = Enumerable.Range(0, 3).Select(i => G("Item" + i, "Items")).ToArray();
			G("IA", null);
			var ai = G("None", "IA", typeof(ItemGameObjectSelection)).GetComponent<ItemGameObjectSelection>();
			ai.defaultGO = -10; ai.objects = new[] { G("Skin", "None") };
			G("CyborgUI", null);
			var cy = G("Cyborg", "CyborgUI", typeof(ItemGameObjectSelection)).GetComponent<ItemGameObjectSelection>();
			cy.playerPrefsName = "cyborg"; cy.objects = Enumerable.Range(0, 3).Select(i => G("Part" + i, "Cyborg")).ToArray();
			G("Random", null, typeof(Image), typeof(RandomCharacterMM)).GetComponent<RandomCharacterMM>().characterPic = pics;
			G("P1", null, typeof(Image), typeof(PortraitInGame)).GetComponent<PortraitInGame>().player1 = true;
			G("P2", null, typeof(Image), typeof(PortraitInGame));
			var sparks = G("Sparks", null, typeof(SparkAnim)).GetComponent<SparkAnim>();
			sparks.spark = Enumerable.Range(0, 3).Select(i => G("S" + i, "Sparks", typeof(ParticleSystem)).GetComponent<ParticleSystem>()).ToArray();
		});
		UFE.config.player1Character = UFE.config.characters[0];
		UFE.config.player2Character = Info("B(Clone)"); // player 2 is matched by the name holding the config entry's
		Func<string, int, string> on = (prefix, n) => string.Concat(Enumerable.Range(0, n).Select(i => o[prefix + i].activeSelf ? "1" : "0"));
		// build(n) turns on the first n of the five stars under PanelEstrellas/Estrellas and never
		// more than five, so 9 also gives all five.
		C<StarsConstructor>("Card").build(3);
		Assert.Equal("11100", on("Star", 5));
		Assert.True(o["Off1"].activeSelf && o["Off2"].activeSelf); // not under …Estrellas/Estrellas
		C<StarsConstructor>("Card").build(9);
		Assert.Equal("11111", on("Star", 5));
		Host.RunFrames(3);
		Assert.Equal("1100", on("L", 4)); // level 5: two stars
		Assert.Equal("1110", on("P", 4)); // the portrait is character B's, level 6
		Assert.Equal("010", on("Item", 3));
		Assert.Null(C<ItemGameObjectSelection>("None").get_GO_activo()); // the -10 default shows none
		Assert.Equal("111", on("Part", 3)); // under CyborgUI, Start leaves the parts as they are
		var items = C<ItemGameObjectSelection>("Items");
		items.next = true; Host.RunFrames(1); items.next = true; Host.RunFrames(1); items.back = true; Host.RunFrames(1);
		// Starting from item 1, next, next and back go 1 → 2 → 0 (wrapping) → 2.
		Assert.Equal("001", on("Item", 3));
		C<ItemGameObjectSelection>("Cyborg").seleccionar_anterior();
		Assert.Equal("001", on("Part", 3));
		// Stepping back leaves part 2 shown and stores that index under the playerPrefsName key.
		Assert.Equal(2, PlayerPrefs.GetInt("cyborg"));
		Assert.Contains(C<Image>("Random").sprite, pics);
		Assert.Same(roster[0].PortraitInGame, C<Image>("P1").sprite);
		// P1 takes character A's in-game portrait and P2 takes B's.
		Assert.Same(roster[1].PortraitInGame, C<Image>("P2").sprite);
		o["Sparks"].SendMessage("DisableSpark");
		// DisableSpark and EnableSpark switch emission off and on for every particle system in
		// spark.
		Assert.All(C<SparkAnim>("Sparks").spark, p => Assert.False(p.enableEmission));
		o["Sparks"].SendMessage("EnableSpark");
		Assert.All(C<SparkAnim>("Sparks").spark, p => Assert.True(p.enableEmission));
	}

	[Fact]
	public void StringCAPIPicksAnIndexHoldingTheValue()
	{
		Host.Build(() => G("Test", null, typeof(TestStringCAPI)));
		Host.RunFrames(1);
		Assert.Equal(10, Host.Log.Count);
		Assert.All(Host.Log, l => Assert.Equal('0', "010001"[int.Parse(l)])); // 0, 2, 3 or 4
		// A value the string never holds gives -1.
		Assert.Equal(-1, StringCAPI.getRandomIndexWithValue("010001", "2"));
	}

	[Fact]
	public void ContructorExamplePrintsTheFirstWorldAndItsFourthEnemy()
	{
		Host.Build(() => G("Example", null, typeof(ContructorExample)));
		Host.RunFrames(1);
		Assert.Equal(new[] { "1 5" }, Host.Log);
	}
}
