using System;
using UnityEngine;

namespace FenbeTec
{
    /// <summary>
    /// Manager responsible for switching between PlayerData to the PlayerDataManager.
    /// </summary>
    public class IdentityServicesManagerSwitcher : Singleton<IdentityServicesManagerSwitcher>
    {
        #region ATTRIBUTES

        public bool isGuest;

        [Header("Authenticated")]
        public PlatformServicesPacket androidServices;
        public PlatformServicesPacket iOSServices;
        public PlatformServicesPacket standaloneServices;

        [Header("Guest")]
        public PlatformServicesPacket androidGuestServices;
        public PlatformServicesPacket iOSGuestServices;
        public PlatformServicesPacket standaloneGuestServices;

        private PlayerData guestPlayerData;
        private PlayerData authenticatedPlayerData;

        #endregion


        #region EVENTS

        public event Action<bool> OnMigrationComplete = (a) => { };

        #endregion


        #region PUBLIC_METHODS

        //Picks authenticated servers and initialize the IdentityServicesManager on that platform
        public void PickAuthenticatedServices()
        {
            isGuest = false;
            IdentityServicesManager.Instance.Initialize(PickPlatformServices(androidServices, iOSServices, standaloneServices));
        }

        //Picks guest servers and initialize the IdentityServicesManager on that platform
        public void PickGuestServices()
        {
            isGuest = true;
            IdentityServicesManager.Instance.Initialize(PickPlatformServices(androidGuestServices, iOSGuestServices, standaloneGuestServices));
        }

        //Main ender of the switcher, if it succesfully loads the game in every step the user
        //cana be sure of having been correctly migrated from guest to authenticated services.
        public void MigrateGuestToAuthenticated()
        {
            PlayerData playerData = PlayerDataManager.Instance.BuildPlayerDataFromGame();
            OnGuestGameLoaded(playerData, RequestResult.Success);
        }

        //Ends the execution of the switcher and initialize the IdentityServicesManager on the guest services

        public void RestoreToGuest() {
            Debug.Log("RestoreToGuest");
            IdentityServicesManager.Instance.LogOut();
            PickGuestServices();
            PlayerDataManager.Instance.UpdateGameWithPlayerData(guestPlayerData);
            IdentityServicesManager.Instance.LogIn();
            OnMigrationComplete(false);
        }

        #endregion


        #region PRIVATE_METHODS

        //The packet of the platform this build runs on
        private static PlatformServicesPacket PickPlatformServices(PlatformServicesPacket android, PlatformServicesPacket iOS, PlatformServicesPacket standalone)
        {
            #if UNITY_ANDROID && !UNITY_EDITOR
            Debug.Log("Android platform");
            return android;
        #elif UNITY_IOS && !UNITY_EDITOR
            Debug.Log("UNITY_IOS platform");
            return iOS;
        #else
            Debug.Log("UNITY_EDITOR/Standalone platform");
            return standalone;
        #endif
        }

        //Picks guest or authenticated services at wake-up, so the manager is ready before any login
        void Awake() { if (isGuest) PickGuestServices(); else PickAuthenticatedServices(); }

        //Starts the establishment of connection with the authenticated services
        void OnGuestGameLoaded(object game, RequestResult result) {
            IdentityServicesManager.Instance.OnGameLoad -= OnGuestGameLoaded;
            if (result == RequestResult.Success)
            {
                Debug.Log("OnGuestGameLoaded Success");
                guestPlayerData = (PlayerData)game;
                IdentityServicesManager.Instance.LogOut();
                PickAuthenticatedServices();
                IdentityServicesManager.Instance.OnLogIn += OnLoggedIn;
                IdentityServicesManager.Instance.LogIn();
            }
            else {
                Debug.Log("OnGuestGameLoaded fail");
                OnMigrationComplete(false);
            }
        }

        //if the connection with the authenticated services was stablished then, start the loading to
        //comapre data, this data will be choosed by the game logic according not only to the date but 
        //also to the data itself, for e.g a normal data could have been updated several days ago, 
        //but contains information about far checkpoints or more coins, this data will be dragged.
        void OnLoggedIn(RequestResult result) {
            IdentityServicesManager.Instance.OnLogIn -= OnLoggedIn;
            if (result == RequestResult.Success)
            {
                Debug.Log("OnLoggedIn : OnLoggedIn succes");
                IdentityServicesManager.Instance.OnGameLoad -= OnAuthenticatedGameLoaded;
                IdentityServicesManager.Instance.OnGameLoad += OnAuthenticatedGameLoaded;
                Debug.Log("Is player initialized? : " + GameCenterManager.IsInitialized);
                Debug.Log("Is player really connected? : " + GameCenterManager.IsPlayerAuthenticated);
                Debug.Log("Icloud is:" + iCloudManager.Instance.isActiveAndEnabled);
                IdentityServicesManager.Instance.Load<PlayerData>();
            }
            else {
                Debug.Log("OnLoggedIn fail");
                RestoreToGuest();
            }
        }

        void LoadWithLag()
        {
            Debug.Log("LoadWithLag");
            IdentityServicesManager.Instance.Load<PlayerData>();
        }

        //After loading the information of the authenticated service it tries to compare the data with
        //the game logic and select which data is more important to drag, if the loading of the current
        //authenticated service is not successfully the process of switching to quest will be restored.
        //The choosed data will be updated on si own service getting synchronized.
        void OnAuthenticatedGameLoaded(object game, RequestResult result) {
            IdentityServicesManager.Instance.OnGameLoad -= OnAuthenticatedGameLoaded;
            if (result == RequestResult.Success)
            {
                Debug.Log("OnAuthenticatedGameLoaded Success");
                authenticatedPlayerData = (PlayerData)game;
                PlayerData bestData = PlayerDataManager.ChooseBestPlayerData(guestPlayerData, authenticatedPlayerData);
                IdentityServicesManager.Instance.OnGameSave -= OnValidGameSaved;
                IdentityServicesManager.Instance.OnGameSave += OnValidGameSaved;
                IdentityServicesManager.Instance.Save<PlayerData>(bestData);
            }
            else if(result == RequestResult.Empty){
                Debug.Log("OnAuthenticatedGameLoaded Empty");
                IdentityServicesManager.Instance.OnGameSave -= OnValidGameSaved;
                IdentityServicesManager.Instance.OnGameSave += OnValidGameSaved;
                IdentityServicesManager.Instance.Save<PlayerData>(guestPlayerData);
            }
            else if (result == RequestResult.Fail)
            {
                Debug.Log("OnAuthenticatedGameLoaded fail");
                RestoreToGuest();
            }
        }

        //Manage the answer of the save of the chosed data, if the save was not succesfull it will
        //restore to the guest services.
        void OnValidGameSaved(RequestResult result) {
            IdentityServicesManager.Instance.OnGameSave -= OnValidGameSaved;
            if (result == RequestResult.Success)
            {
                Debug.Log("OnValidGameSaved Success");
                PlayerDataManager.Instance.LoadPlayerData(OnFinalPlayerDataLoaded);
            }
            else {
                Debug.Log("OnValidGameSaved fail");
                RestoreToGuest();
            }
        }

        //Retreive the authenticated services and update the data of the game with it (Thats the new 
        //updated data the was choosed), if it fails we restore to guest.
        void OnFinalPlayerDataLoaded(int resultCode) {
            if (resultCode == PlayerDataManager.ResultCodeOk)
            {
                Debug.Log("OnFinalPlayerDataLoaded success");
                isGuest = false;
                PlayerDataManager.Instance.UpdateGameWithPlayerData();
                OnMigrationComplete(true);
            }
            else
            {
                Debug.Log("OnFinalPlayerDataLoaded fail");
                RestoreToGuest();
            }
        }

        

        #endregion
    }
}
