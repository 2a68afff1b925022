using UnityEngine;
using Xunit;
using static CardTests;

/// The fighters' attributes applied when UFE's game begins, from the boot's characters.
public class CombatTests : GameTest
{
	/// Boots with heroes 0 (attack 2, defence 1, velocity 3) and 1 (attack 4), then the battle.
	static void Fight(GameMode mode, int player2, int defeated = 0, bool easy = false)
	{
		Cheats.easyCombats = false;
		Boot((ref PlayerData save) =>
		{
			save.isCharacterUnlocked[0] = save.isCharacterUnlocked[1] = true;
			save.characterAttackLevels[0] = 2; save.characterDefenseLevels[0] = 1; save.characterVelocityLevels[0] = 3;
			save.characterAttackLevels[1] = 4; save.historyCharactersDefeated = defeated;
		});
		Battle(mode, player2, easy);
	}

	/// The battle scene's AttributesApplier and Cheats panel after the boot, and a game of the given mode begun between
	/// UFE characters 0 and player2, raised as the engine raises it.
	internal static void Battle(GameMode mode, int player2, bool easy = false)
	{
		Host.Build(() => { At(null, "Battle", typeof(AttributesApplier)); At(null, "Cheats", typeof(Cheats)); });
		if (easy) GameObject.Find("Cheats").SendMessage("SetEasyCombats");
		UFE.gameMode = mode;
		UFE.config.player1Character = UFE.config.characters[0];
		UFE.config.player2Character = UFE.config.characters[player2];
		UFE.RaiseGameBegin(UFE.GetPlayer1(), UFE.GetPlayer2(), new StageOptions());
	}

	[Fact]
	public void VersusFightersGetLifeAndSpeedsFromTheirLevels()
	{
		Fight(GameMode.VersusMode, 1);

		CharacterInfo one = UFE.GetPlayer1(), two = UFE.GetPlayer2();
		Assert.Equal((600f, 700f), (one.lifePoints, two.lifePoints));
		Assert.Equal((17f, 15f, 14.5f), (one.physics.moveForwardSpeed, one.physics.moveBackSpeed, one.physics.jumpDistance));
		Assert.Equal((11f, 9f, 10f), (two.physics.moveForwardSpeed, two.physics.moveBackSpeed, two.physics.jumpDistance));
	}

	[Theory, InlineData(false), InlineData(true)]
	public void StoryOpponentIsACopyLevelledByProgressOrLeftOneLifePoint(bool easy)
	{
		Fight(GameMode.StoryMode, 0, 33, easy); // 6 worlds and 3 defeats: opponent levels 2

		CharacterInfo one = UFE.GetPlayer1(), two = UFE.GetPlayer2();
		Assert.Same(UFE.config.characters[0], one);
		Assert.NotSame(one, two);
		Assert.Equal((900f, easy ? 1f : 1100f), (one.lifePoints, two.lifePoints));
		Assert.Equal((17f, 15f), (one.physics.moveForwardSpeed, two.physics.moveForwardSpeed));
		Cheats.easyCombats = false;
	}
}
