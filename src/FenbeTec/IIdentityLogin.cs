/*
 * Contract for a login service that reports results through events, not return values.
 */
using System;

namespace FenbeTec
{
    public interface IIdentityLogin
    {
        event Action<RequestResult> OnLogIn;
        
        event Action<LoginStatus> OnConnectionChange;

        bool IsLoggedIn { get; }

        void LogIn();

        void LogOut();
    }
}
