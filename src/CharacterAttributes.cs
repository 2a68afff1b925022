using System;

/// <summary>
/// Combat attribute levels of one fighter, from 0 to 5.
/// </summary>
[Serializable]
public class CharacterAttributes {

	public int attackLevel;
	public int defenseLevel;
	public int velocityLevel;

	/// <summary>
	/// The player's levels of the character with this index.
	/// </summary>
	public static CharacterAttributes OfCharacter (int characterIndex) {
		Character character = CharacterManager.Instance.FindCharacter (characterIndex);
		CharacterAttributes attributes = new CharacterAttributes ();
		attributes.attackLevel = character.attackLevel;
		attributes.defenseLevel = character.defenseLevel;
		attributes.velocityLevel = character.velocityLevel;
		return attributes;
	}

	/// <summary>
	/// One level per 15 defeats (three worlds), as the player's own cap grows, up to 5. For example,
	/// 13 gives 0, 31 gives 2 and 90 gives 5.
	/// </summary>
	public void SetLevelsForStoryProgress (int progress) {
		int level = Math.Min (5, progress / 15);
		attackLevel = level;
		defenseLevel = level;
		velocityLevel = level;
	}
}
