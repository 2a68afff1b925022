// Stand-in for the authenticated sign-in service (platform account login). No account server is contacted:
// a login succeeds as the guest one does, unless a test sets AccountLogin.fail.
using FenbeTec;

public class AccountLogin : GuestLogin
{
	public static bool fail;

	public override void LogIn()
	{
		if (fail) RaiseLogIn(RequestResult.Fail);
		else base.LogIn();
	}
}
