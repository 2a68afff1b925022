// Stand-in for Stan's Assets iOS Native GameCenterManager: the status flags the scripts log. There is no Game Center here.
public static class GameCenterManager
{
	public static bool IsInitialized;
	public static bool IsPlayerAuthenticated;
}
