/// <summary>
/// The game's own additions to UFE: story progress and the fighters' attribute levels.
/// </summary>
public partial class UFE {

	public static int completedWorlds;
	public static int defeatedCharactersInCurrentWorld;
	public static CharacterAttributes attributesPlayer1 = new CharacterAttributes ();
	public static CharacterAttributes attributesPlayer2 = new CharacterAttributes ();

	public static void ResetStoryMode () {
		completedWorlds = 0;
		defeatedCharactersInCurrentWorld = 0;
	}
}
