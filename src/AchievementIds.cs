/// <summary>
/// Ids of the character-unlock achievements and the unlocked count each one needs, rising with the
/// tier up to the whole roster of 36.
/// </summary>
public static class AchievementIds {

	public const string superHeroGang = "superHeroGang";
	public const string superHeroSquad = "superHeroSquad";
	public const string superHeroPlatoon = "superHeroPlatoon";
	public const string superHeroArmy = "superHeroArmy";
	public const string superHeroNation = "superHeroNation";

	public const int superHeroGangTotalSteps = 5;
	public const int superHeroSquadTotalSteps = 10;
	public const int superHeroPlatoonTotalSteps = 20;
	public const int superHeroArmyTotalSteps = 30;
	public const int superHeroNationTotalSteps = 36;
}
