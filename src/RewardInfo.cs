/// <summary>
/// What a reward gives; zero amounts and an unlockedCharacter of -1 give nothing.
/// </summary>
public class RewardInfo {

	public string title;
	public int unlockedCharacter = -1;
	public int plutonium;
	public int gold;
	public int xp;
	public int energy;
}
