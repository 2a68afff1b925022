using System;
using UnityEngine;

namespace FenbeTec
{
    /// <summary>
    /// Base for a platform's sign-in service; subclasses report through the Raise methods.
    /// </summary>
    public abstract class PlatformLogin : MonoBehaviour, IIdentityLogin
    {
        #region EVENTS

        public event Action<RequestResult> OnLogIn = (r) => { };
        public event Action<LoginStatus> OnConnectionChange = (s) => { };

        #endregion

        #region PROPERTIES

        public abstract bool IsLoggedIn { get; }

        #endregion

        #region PUBLIC_METHODS

        public abstract void LogIn();
        public abstract void LogOut();

        #endregion

        #region PROTECTED_METHODS

        protected void RaiseLogIn(RequestResult result) { OnLogIn(result); }
        protected void RaiseConnectionChange(LoginStatus status) { OnConnectionChange(status); }

        #endregion
    }
}
