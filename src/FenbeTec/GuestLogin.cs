namespace FenbeTec
{
    /// <summary>
    /// Local sign-in for guests: it always succeeds.
    /// </summary>
    public class GuestLogin : PlatformLogin
    {
        #region ATTRIBUTES

        private bool isLoggedIn = false;

        #endregion

        #region PROPERTIES

        public override bool IsLoggedIn { get { return isLoggedIn; } }

        #endregion

        #region PUBLIC_METHODS

        public override void LogIn()
        {
            isLoggedIn = true;
            RaiseConnectionChange(LoginStatus.LoggedIn);
            RaiseLogIn(RequestResult.Success);
        }

        public override void LogOut()
        {
            isLoggedIn = false;
            RaiseConnectionChange(LoginStatus.LoggedOut);
        }

        #endregion
    }
}
