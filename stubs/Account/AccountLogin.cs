// Stand-in for the authenticated sign-in service (platform account login). No account server is contacted:
// a login succeeds unless a test sets AccountLogin.fail.
using FenbeTec;

public class AccountLogin : PlatformLogin
{
	public static bool fail;

	bool loggedIn;

	public override bool IsLoggedIn { get { return loggedIn; } }

	public override void LogIn()
	{
		if (fail)
		{
			RaiseLogIn(RequestResult.Fail);
			return;
		}
		loggedIn = true;
		RaiseConnectionChange(LoginStatus.LoggedIn);
		RaiseLogIn(RequestResult.Success);
	}

	public override void LogOut()
	{
		loggedIn = false;
		RaiseConnectionChange(LoginStatus.LoggedOut);
	}
}
