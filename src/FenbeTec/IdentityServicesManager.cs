using System;

namespace FenbeTec
{
    /// <summary>
    /// Front for the active login, storage and achievements services. Their results come out of
    /// this manager's own events, so subscribers keep working when Initialize switches services.
    /// </summary>
    public class IdentityServicesManager : Singleton<IdentityServicesManager>, IIdentityLogin, IPersistentGame
    {
        #region ATTRIBUTES

        private PlatformLogin login;
        private PlatformStorage storage;
        private PlatformAchievements achievements;

        #endregion


        #region EVENTS

        public event Action<RequestResult> OnLogIn = (r) => { };
        public event Action<LoginStatus> OnConnectionChange = (s) => { };
        public event Action<object, RequestResult> OnGameLoad = (d, r) => { };
        public event Action<RequestResult> OnGameSave = (r) => { };

        #endregion


        #region PROPERTIES

        public bool IsLoggedIn { get { return login.IsLoggedIn; } }
        public bool IsGuest { get { return IdentityServicesManagerSwitcher.Instance.isGuest; } }

        #endregion


        #region PUBLIC_METHODS

        //Makes the packet's services the active ones, moving the relays from the old services
        public void Initialize(PlatformServicesPacket packet)
        {
            if (login != null)
            {
                login.OnLogIn -= RelayLogIn;
                login.OnConnectionChange -= RelayConnectionChange;
            }
            if (storage != null)
            {
                storage.OnGameLoad -= RelayGameLoad;
                storage.OnGameSave -= RelayGameSave;
            }
            login = packet.login;
            storage = packet.storage;
            achievements = packet.achievements;
            login.OnLogIn += RelayLogIn;
            login.OnConnectionChange += RelayConnectionChange;
            storage.OnGameLoad += RelayGameLoad;
            storage.OnGameSave += RelayGameSave;
        }

        public void LogIn()
        {
            login.LogIn();
        }

        public void LogOut()
        {
            login.LogOut();
        }

        public void Load<T>()
        {
            storage.Load<T>();
        }

        public void Save<T>(T data)
        {
            storage.Save<T>(data);
        }

        public void ShowSavedGames()
        {
            storage.ShowSavedGames();
        }

        public void ShowAchievements()
        {
            achievements.ShowAchievements();
        }

        public void UpdateAchievementProgress(string id, int steps, int totalSteps)
        {
            achievements.UpdateAchievementProgress(id, steps, totalSteps);
        }

        #endregion


        #region PRIVATE_METHODS

        void RelayLogIn(RequestResult result) { OnLogIn(result); }
        void RelayConnectionChange(LoginStatus status) { OnConnectionChange(status); }
        void RelayGameLoad(object data, RequestResult result) { OnGameLoad(data, result); }
        void RelayGameSave(RequestResult result) { OnGameSave(result); }

        #endregion
    }
}
