// Battle effects driven by UFE's events (raised as the engine would) and the asset bundle loaders.
using System;
using System.Reflection;
using UnityEngine;
using Xft;
using Xunit;

/// <summary>
/// Each test builds its objects inside Host.Build with G and At; most then raise UFE's move, hit or
/// round-end events by hand, as the engine would, and run frames to see what the behaviours did.
/// </summary>
public class BattleTests : SceneTest
{
	/// <summary>
	/// The object name and moveName are both set to the given name, so one string serves as the
	/// move and as the clip name handed to MecanimControl below.
	/// </summary>
	static MoveInfo Move(string name) { var m = ScriptableObject.CreateInstance<MoveInfo>(); m.name = m.moveName = name; return m; }
	/// <summary>
	/// Makes an object through G and puts it at world position (x, y, 0).
	/// </summary>
	GameObject At(string name, string parent, float x, float y = 0) { GameObject g = G(name, parent); g.transform.position = new Vector3(x, y, 0); return g; }

	[Fact]
	public void FixWeaponsHoldsThePropWhileAListedMoveRuns()
	{
		CharacterInfo me = Info("Thor"), foe = Info("Loki");
		MoveInfo hammer = Move("Special Hammer"), punch = Move("Punch");
		Host.Build(() =>
		{
			G("Fighter", null, typeof(ControlsScript), typeof(MecanimControl)).GetComponent<ControlsScript>().myInfo = me;
			At("RightHand", "Fighter", 1, 2); At("LeftHand", "Fighter", -1, 2);
			G("Hammer", "Fighter", typeof(Animator)).transform.localPosition = new Vector3(0, 0, -1);
			G("Trail", null, typeof(XWeaponTrail)).GetComponent<XWeaponTrail>().isActive = true;
			var fix = G("Rig", "Fighter", typeof(FixWeapons)).GetComponent<FixWeapons>();
			fix.targetRight = o["RightHand"].transform; fix.targetLeft = o["LeftHand"].transform; fix.obj = o["Hammer"];
			fix.SimpleTrail = C<XWeaponTrail>("Trail"); fix.moveList = new[] { hammer };
		});
		MecanimControl mec = C<MecanimControl>("Fighter");
		XWeaponTrail trail = C<XWeaponTrail>("Trail");
		Transform prop = o["Hammer"].transform;
		// Sets the clip name MecanimControl reports and runs one frame, so each clip name lasts
		// exactly one frame.
		Action<string> clip = name => { mec.currentClipName = name; Host.RunFrames(1); };
		clip("idle");
		// The trail starts active, yet one idle frame turns it off.
		Assert.False(trail.isActive);
		UFE.RaiseMove(punch, me); // not listed
		UFE.RaiseMove(hammer, foe); // not this fighter's
		o["Rig"].SendMessage("Init"); // the move's event
		Assert.Equal("silly_dancing", C<Animator>("Hammer").playedState); // obj's Animator (FixWeapons.Start reads it)
		Host.RunFrames(5);
		Assert.Equal(o["RightHand"].transform.position, prop.position);
		Assert.False(trail.isActive);
		Host.RunFrames(6);
		Assert.True(trail.isActive); // 0.2 s later
		clip("Punch"); clip("Special Hammer"); clip("idle");
		Assert.Equal(o["RightHand"].transform.position, prop.position); // no tracked move ended
		// Once the listed move has been raised for this fighter, a clip change away from its name
		// ends it: the prop returns to its local rest point (0, 0, -1) and the trail goes off.
		UFE.RaiseMove(hammer, me);
		clip("Special Hammer");
		Assert.Equal(o["RightHand"].transform.position, prop.position);
		clip("idle");
		Assert.Equal(new Vector3(0, 0, -1), prop.localPosition);
		Assert.False(trail.isActive);
		Host.RunFrames(2);
		Assert.Equal(new Vector3(0, 0, -1), prop.localPosition);

		o["Fighter"].transform.eulerAngles = new Vector3(0, 270, 0); // facing the other way: the other hand
		UFE.RaiseMove(hammer, me);
		o["Rig"].SendMessage("Init");
		Host.RunFrames(2);
		Assert.Equal(o["LeftHand"].transform.position, prop.position);
		// A hit raised with this fighter's own info keeps the prop in hand; one raised with the
		// foe's info puts it back at once, without waiting for a frame.
		UFE.RaiseHit(new HitBox(), punch, me);
		Host.RunFrames(1);
		Assert.Equal(o["LeftHand"].transform.position, prop.position);
		UFE.RaiseHit(new HitBox(), punch, foe);
		Assert.Equal(new Vector3(0, 0, -1), prop.localPosition);

		FixWeapons fix = C<FixWeapons>("Rig");
		G("Axe", null);
		// Given an object, Init works on a copy of it held in fix.obj, and a second Init replaces
		// that copy.
		fix.SendMessage("Init", o["Axe"]);
		GameObject first = fix.obj;
		fix.SendMessage("Init", o["Axe"]);
		Host.RunFrames(1);
		Assert.False(first); // the earlier copy is gone, the new one and the Inspector's prop stay
		Assert.True(fix.obj && o["Hammer"] && o["Axe"]);
	}

	[Fact]
	public void TrailFlashesAndTheWebThreadRecoilsAfterASpiderpoolHit()
	{
		// activateTrail is static, so it is reset first, before anything here reads it.
		CalcSpeed.activateTrail = false;
		CharacterInfo spidey = Info("Spidey");
		Material silk = new Material();
		Host.Build(() =>
		{
			G("Blade", null, typeof(XWeaponTrail), typeof(CalcSpeed)).GetComponent<CalcSpeed>().xWeapon = C<XWeaponTrail>("Blade");
			At("Web", null, -4, 1).AddComponent<LineRenderer>().material = silk;
			o["Web"].AddComponent<ThreadWebCreator>().thread = C<LineRenderer>("Web");
			At("Victim", null, 3, 1); At("Bystander", null, 8, 1);
		});
		XWeaponTrail trail = C<XWeaponTrail>("Blade");
		trail.isActive = true;
		Host.RunFrames(1);
		Assert.False(trail.isActive);
		// Adding DummyActivator turns the blade's trail on within a frame; 20 frames later it has
		// faded out and the static flag is false again.
		Host.Build(() => G("Dummy", null, typeof(DummyActivator)));
		Host.RunFrames(1);
		Assert.True(trail.isActive);
		Host.RunFrames(20);
		Assert.False(trail.isActive); // stopped smoothly
		Assert.False(CalcSpeed.activateTrail);

		// Only the Spiderpool hit on Victim counts: the punches on Bystander before and after it
		// leave the web aimed at Victim, as the end of the recoil line shows.
		UFE.RaiseHit(new HitBox { position = o["Bystander"].transform }, Move("Punch"), spidey);
		UFE.RaiseHit(new HitBox { position = o["Victim"].transform }, Move("Special Spiderpool"), spidey);
		UFE.RaiseHit(new HitBox { position = o["Bystander"].transform }, Move("Punch"), spidey);
		o["Web"].transform.position = new Vector3(0, 1, 0);
		Host.RunFrames(1);
		// The thread runs from where the web started, (-4, 1), to the creator's current position.
		Assert.Equal(new[] { new Vector3(-4, 1, 0), new Vector3(0, 1, 0) }, C<LineRenderer>("Web").positions);
		Host.RunFrames(25);
		Assert.Null(o["Web"].GetComponent<ThreadWebCreator>()); // gone after goalTimer
		ThreadWebRecoiler recoil = UnityEngine.Object.FindObjectOfType<ThreadWebRecoiler>();
		LineRenderer line = recoil.GetComponent<LineRenderer>();
		Assert.Equal(new[] { new Vector3(-4, 1, 0), new Vector3(3, 1, 0) }, line.positions); // back from the victim to the start
		Assert.Same(silk, line.material);
		// The recoil line takes the web's material and a start width of 0.2.
		Assert.Equal(0.2f, line.startWidth);
		o["Victim"].transform.position = new Vector3(-3.5f, 1, 0); // pulled in
		Host.RunFrames(2);
		Assert.False(recoil);
	}

	[Fact]
	public void CheatKeyAndRoundEndWindow()
	{
		CharacterInfo me = Info("Thor"), foe = Info("Loki");
		UFE.config.player2Character = foe;
		foe.currentLifePoints = 100;
		Host.Build(() => { G("Cheat", null, typeof(CheatBattle)); G("Prizes", null, typeof(AddSoulstones)); });
		Host.RunFrames(1);
		Assert.Equal(100, foe.currentLifePoints);
		Input.SetKey(KeyCode.V, true);
		Host.RunFrames(1);
		// Holding V drops player 2's life from 100 to 1.
		Assert.Equal(1, foe.currentLifePoints);

		// isWorking is private, so it is read through reflection; it is true while the window
		// after a round end is open.
		FieldInfo working = typeof(AddSoulstones).GetField("isWorking", BindingFlags.Instance | BindingFlags.NonPublic);
		Func<bool> open = () => (bool)working.GetValue(C<AddSoulstones>("Prizes"));
		Assert.False(open());
		UFE.RaiseRoundEnds(me, foe);
		Assert.True(open());
		Host.RunFrames(10, 1f);
		// With 1 s frames, 10 + 19 = 29 s keeps the window open and the 30th second closes it, so
		// the round end at 10 s neither extended nor restarted the window.
		UFE.RaiseRoundEnds(me, foe); // inside the window: no new one
		Host.RunFrames(19, 1f);
		Assert.True(open());
		Host.RunFrames(1, 1f);
		Assert.False(open()); // 30 s after the first round end
		UFE.RaiseRoundEnds(foe, me);
		Host.RunFrames(15, 1f);
		Assert.True(open()); // a full window again: the ignored round end left no timer behind
		Host.RunFrames(15, 1f);
		AddSoulstones prizes = C<AddSoulstones>("Prizes");
		UnityEngine.Object.Destroy(prizes.gameObject);
		Host.RunFrames(1);
		UFE.RaiseRoundEnds(me, foe); // the destroyed object no longer listens
		Assert.False((bool)working.GetValue(prizes));
	}

	[Fact]
	public void AssetBundlesLoadTheirAssetAndReplaceACharacterInfo()
	{
		GameObject model = Host.NewPrefab("flashnatobundle");
		AssetBundle bundle = new AssetBundle(), heroes = new AssetBundle();
		bundle.Add("flashnatobundle", model);
		Host.RegisterAssetBundle("C:/Users/Mibetia/Desktop/flashnatobundle.manifest", bundle);
		Host.Build(() => G("Loader", null, typeof(GetAssetBundle)).GetComponent<GetAssetBundle>().AssetName = "flashnatobundle");
		// Three frames are enough for the loader to load the asset and unload its bundle.
		Host.RunFrames(3);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
		Assert.Null(bundle.LoadAsset("flashnatobundle")); // loaded, then the bundle unloaded...
		Assert.True(model); // ...keeping what it loaded

		CharacterInfo flash = Info("Flash");
		heroes.Add("Flash", flash);
		UFE.config.characters = new[] { Info("A"), Info("B") };
		// Index 1 of the config's characters is replaced by the asset named Flash from heroes.
		Singleton<AssetBundleAdapter>.Instance.ChangeCharacterInfo(1, heroes, "Flash");
		Assert.Same(flash, UFE.config.characters[1]);
	}
}
