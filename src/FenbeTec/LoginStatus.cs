namespace FenbeTec
{
    /// <summary>
    /// The states a login reports through OnConnectionChange.
    /// </summary>
    public enum LoginStatus { LoggedIn, LoggedOut }
}
