/*
 * Holds the one static PlayerData that is saved and loaded through IdentityServicesManager, and
 * copies it to and from the live game. BuildPlayerDataFromGame gathers resources, ads state,
 * character progress and restoration times into a fresh record. UpdateGameWithPlayerData pushes a
 * record back into ResourcesManager, purchase records, AdsManager, the characters and UFE. Saves
 * and loads finish later through the service's OnGameSave and OnGameLoad events, which pass a
 * result code to the stored caller callback and then clear it. ChooseBestPlayerData compares two
 * records by worth.
 */
using UnityEngine;

using FenbeTec;

public class PlayerDataManager : Singleton<PlayerDataManager>
{
    /// <summary>
    /// These result codes are handed to save and load callbacks. ResultCodeEmpty is produced only
    /// by a load that found no saved game.
    /// </summary>
    public static readonly int ResultCodeOk = 0;
    public static readonly int ResultCodeError = 1;
    public static readonly int ResultCodeEmpty = 2;

    public delegate void DataSavedAction(int resultCode);
    public delegate void DataDownloadedAction(int resultCode);

    /// <summary>
    /// Save callbacks pile up until the next save answer, which calls them all once and then clears
    /// them.
    /// </summary>
    private event DataSavedAction playerDataSavedAction;
    /// <summary>
    /// Holds at most one load callback, so a new LoadPlayerData call replaces one that is still
    /// waiting.
    /// </summary>
    private event DataDownloadedAction playerDataDownloadedAction;

    /// <summary>
    /// Shared static record that loading, building from the game and
    /// UpdateGameWithPlayerData(PlayerData) each replace outright.
    /// </summary>
    public static PlayerData playerData;

    private string saveFileFullPath;

    /// <summary>
    /// Slot count of every per-character array. Building from the game needs each Character.index
    /// to be below 100, while UpdateGameWithPlayerData skips larger indexes.
    /// </summary>
    private readonly int characterCount = 100;
    
    private void Awake()
    {
        Debug.Log("PlayerDataManager Awake ");
        // Fills playerData with defaults so it can be used before any load answers.
        CreatePlayerData();
        IdentityServicesManager.Instance.OnGameSave += OnGameSaved;
        IdentityServicesManager.Instance.OnGameLoad += OnGameLoaded;
    }

    private void OnDestroy()
    {
        base.OnDestroy();
        IdentityServicesManager.Instance.OnGameSave -= OnGameSaved;
        IdentityServicesManager.Instance.OnGameLoad -= OnGameLoaded;
    }

    private void CreatePlayerData()
    {
        playerData = new PlayerData();
        playerData.isCharacterUnlocked = new bool[characterCount];
        playerData.characterAttackLevels = new int[characterCount];
        playerData.characterDefenseLevels = new int[characterCount];
        playerData.characterVelocityLevels = new int[characterCount];
        playerData.equippedPunchMoves = new int[characterCount];
        playerData.equippedKickMoves = new int[characterCount];
        // Jagged array of 100 rows with 8 move flags each, and every move loop here assumes those
        // 8.
        playerData.unlockedMoves = new bool[characterCount][];
        for (int i = 0; i < characterCount; i++)
        {
            playerData.unlockedMoves[i] = new bool[8];
        }
        SetPlayerDataDefaultValues();
    }

    /**
     * Vuelve los valores del PlayerData aal valor por defecto.
     */ 
    public void SetPlayerDataDefaultValues()
    {
        // Resets every field but does not resize the arrays, so the arrays must already exist;
        // CreatePlayerData makes them before calling this.
        playerData.saveTimeStamp = PriledexUtils.CalculateEpochMillis(System.DateTime.UtcNow);
        playerData.lastDailyEventDaySinceEpoch = 0;
        playerData.lastVideoRestorationSinceEpoch = 0;
        playerData.lastEnergyIncreaseTimeStamp = 0;
        playerData.historyCharactersDefeated = 0;
        // Level 0 means a cap of 10 energy in UpdateGameWithPlayerData. A new game starts with 10
        // energy, 60 plutonium and 500 gold.
        playerData.maxEnergyLevel = 0;
        playerData.energy = 10;
        playerData.plutonium = 60;
        playerData.gold = 500;
        playerData.xp = 0;
        playerData.isAdvertisingRemoved = false;
        for (int i = 0; i < characterCount; i++)
        {
            playerData.isCharacterUnlocked[i] = false;
            playerData.characterAttackLevels[i] = 0;
            playerData.characterDefenseLevels[i] = 0;
            playerData.characterVelocityLevels[i] = 0;
            playerData.equippedPunchMoves[i] = -1;
            playerData.equippedKickMoves[i] = -1;
            for (int y = 0; y < 8; y++)
            {
                playerData.unlockedMoves[i][y] = false;
            }
        }
    }

    public void BuildAndSavePlayerData()
    {
        BuildAndSavePlayerData(null);
    }

    public void BuildAndSavePlayerData(DataSavedAction dataSavedAction)
    {
        Debug.Log("BuildAndSavePlayerData");
        // Rebuilds the static record from the live game first so the save reflects the current
        // state. The worth log is only for diagnostics.
        BuildPlayerDataFromGame();
        Debug.Log("Game worths: " + new PlayerDataWorthCalculator(playerData).CalculateWorth());
        SavePlayerData(dataSavedAction);
    }

    public void SavePlayerData(DataSavedAction dataSavedAction = null)
    {
        Debug.Log("SavePlayerData!");
        // Using += keeps earlier pending callbacks and adds nothing for null, and all of them run
        // on the next OnGameSaved.
        playerDataSavedAction += dataSavedAction;
        IdentityServicesManager.Instance.Save<PlayerData>(playerData);
    }

    private void OnGameSaved(RequestResult result)
    {
        Debug.Log("PlayerDataManager OnGameSaved");
        // Every result other than Success is reported as ResultCodeError.
        if (result == RequestResult.Success)
        {
            Debug.Log("OnGameSaved success");
            OnPlayerDataSaved(ResultCodeOk);
        }
        else
        {
            Debug.Log("OnGameSaved error");
            OnPlayerDataSaved(ResultCodeError);
        }

    }

    void OnPlayerDataSaved(int resultCode)
    {
        Debug.Log("OnPlayerDataSaved");
        if (playerDataSavedAction != null)
        {
            playerDataSavedAction(resultCode);
        }
        // Cleared after firing so each callback answers only one save.
        playerDataSavedAction = null;
    }

    public void LoadPlayerData(DataDownloadedAction playerDataDownloadedAction)
    {
        Debug.Log("LoadPlayerData ");
        this.playerDataDownloadedAction = playerDataDownloadedAction;
        IdentityServicesManager.Instance.Load<PlayerData>();
    }

    private void OnGameLoaded(object game, RequestResult result)
    {
        if (result == RequestResult.Success)
        {
            Debug.Log("OnGameLoaded success");
            // Only the record is replaced here. The game itself changes when
            // UpdateGameWithPlayerData runs, as PlayerDataFirstAplier does on start.
            playerData = (PlayerData)game;
            if (playerDataDownloadedAction != null)
            {
                playerDataDownloadedAction(ResultCodeOk);
            }
        }
        else if (result == RequestResult.Empty)
        {
            // An empty result leaves playerData as it was, whether defaults or earlier data.
            Debug.Log("OnGameLoaded empty");
            if (playerDataDownloadedAction != null)
            {
                playerDataDownloadedAction(ResultCodeEmpty);
            }
        }
        else if (result == RequestResult.Fail)
        {
            Debug.Log("OnGameLoaded fail");
            if (playerDataDownloadedAction != null)
            {
                playerDataDownloadedAction(ResultCodeError);
            }
        }
        // Cleared for every result, so a callback hears at most one answer.
        playerDataDownloadedAction = null;
    }

    public void UpdateGameWithPlayerData(PlayerData playerData)
    {
        // The field is qualified with the class name because the parameter hides the static field
        // of the same name.
        PlayerDataManager.playerData = playerData;
        UpdateGameWithPlayerData();
    }

    public void UpdateGameWithPlayerData()
    {
        print ("UpdateGameWithPlayerData");
        //Update Resources manager
        switch (playerData.maxEnergyLevel)
        {
            // Each level sets the energy cap to 10, 20 or 30 and sets the matching purchase
            // records that MaxEnergyShopItem reads. Any other level changes neither.
            case 0:
                ResourcesManager.MaxEnergy = 10;
                SIS.DBManager.RemovePurchased("max_energy_1");
                SIS.DBManager.RemovePurchased("max_energy_2");
                break;
            case 1:
                ResourcesManager.MaxEnergy = 20;
                SIS.DBManager.SetToPurchased("max_energy_1");
                SIS.DBManager.RemovePurchased("max_energy_2");
                break;
            case 2:
                ResourcesManager.MaxEnergy = 30;
                SIS.DBManager.SetToPurchased("max_energy_1");
                SIS.DBManager.SetToPurchased("max_energy_2");
                break;
        }
        ResourcesManager.Energy = playerData.energy;
        ResourcesManager.Plutonium = playerData.plutonium;
        ResourcesManager.Gold = playerData.gold;
        ResourcesManager.XP = playerData.xp;
        if (playerData.isAdvertisingRemoved)
        {
            AdsManager.Instance.EnableAdsFree();
        }
        else
        {
            AdsManager.Instance.DisableAdsFree();
        }
        //Update characters manager
        if (CharacterManager.Instance == null)
        {
            Debug.Log("character instance null ");
        }

        if (CharacterManager.Instance.characters == null)
        {
            Debug.Log("character list null ");
        }
        
        foreach (Character character in CharacterManager.Instance.characters)
        {
            int i = character.index;
            // Characters whose index falls outside the stored arrays keep their current values.
            if (i < playerData.isCharacterUnlocked.Length)
            {
                // Unlocked maps to level 3 and locked maps to level 0, matching the level >= 3
                // test in BuildPlayerDataFromGame.
                if (playerData.isCharacterUnlocked[i])
                {
                    character.level = 3;
                }
                else
                {
                    character.level = 0;
                }
                character.attackLevel = playerData.characterAttackLevels[i];
                character.defenseLevel = playerData.characterDefenseLevels[i];
                character.velocityLevel = playerData.characterVelocityLevels[i];
                character.equippedPunchMove = playerData.equippedPunchMoves[i];
                character.equippedKickMove = playerData.equippedKickMoves[i];
                for (int y = 0; y < 8; y++)
                {
                    character.unlockedMoves[y] = playerData.unlockedMoves[i][y];
                }
            }
        }

        // The restoration timers resume from the saved timestamps, so each restoration object must
        // be present in the scene.
        FindObjectOfType<EnergyRestoration>().Init(playerData.lastEnergyIncreaseTimeStamp);
        FindObjectOfType<DailyEventRestoration>().Init(playerData.lastDailyEventDaySinceEpoch);
        FindObjectOfType<VideosToWatchRestoration>().Init(playerData.lastVideoRestorationSinceEpoch);

        // Story progress is stored as one count, at five characters per world; for example, 13
        // gives 2 completed worlds and 3 defeated in the current one.
        UFE.completedWorlds = playerData.historyCharactersDefeated / 5;
        UFE.defeatedCharactersInCurrentWorld = playerData.historyCharactersDefeated % 5;
    }

    public PlayerData BuildPlayerDataFromGame()
    {
        // Starts from a fresh default record, so any field not copied below holds its default
        // rather than an older value.
        CreatePlayerData();
        playerData.saveTimeStamp = PriledexUtils.CalculateEpochMillis(System.DateTime.UtcNow);
        // The energy time is read from the scene's EnergyRestoration, while the daily event and
        // video times come from static fields.
        playerData.lastEnergyIncreaseTimeStamp = FindObjectOfType<EnergyRestoration>().lastIncreaseTimeMillis;
        playerData.lastDailyEventDaySinceEpoch = DailyEventRestoration.lastDailyEventDaySinceEpoch;
        playerData.lastVideoRestorationSinceEpoch = VideosToWatchRestoration.lastRestorationSinceEpoch;
        // A cap other than 10, 20 or 30 leaves maxEnergyLevel at its default of 0.
        switch (ResourcesManager.MaxEnergy)
        {
            case 10:
                playerData.maxEnergyLevel = 0;
                break;
            case 20:
                playerData.maxEnergyLevel = 1;
                break;
            case 30:
                playerData.maxEnergyLevel = 2;
                break;
        }
        playerData.energy = ResourcesManager.Energy;
        playerData.plutonium = ResourcesManager.Plutonium;
        playerData.gold = ResourcesManager.Gold;
		playerData.xp = ResourcesManager.XP;
        print ("isAdvertisingremoved " + AdsManager.Instance.isAdsFreeEnabled);
        playerData.isAdvertisingRemoved = AdsManager.Instance.isAdsFreeEnabled;
        // A count mismatch only logs a warning, and characters are still copied by index.
        if (CharacterManager.Instance.characters.Count != characterCount)
        {
            Debug.LogWarning("Number of characters mismatch");
        }
        playerData.isCharacterUnlocked = new bool[characterCount];
        playerData.characterAttackLevels = new int[characterCount];
        playerData.characterDefenseLevels = new int[characterCount];
        playerData.characterVelocityLevels = new int[characterCount];
        playerData.equippedPunchMoves = new int[characterCount];
        playerData.equippedKickMoves = new int[characterCount];
        foreach (Character character in CharacterManager.Instance.characters) 
        {
            int i = character.index;
            playerData.isCharacterUnlocked[i] = character.level >= 3;
            playerData.characterAttackLevels[i] = character.attackLevel;
            playerData.characterDefenseLevels[i] = character.defenseLevel;
            playerData.characterVelocityLevels[i] = character.velocityLevel;
            playerData.equippedPunchMoves[i] = character.equippedPunchMove;
            playerData.equippedKickMoves[i] = character.equippedKickMove;
            for (int y = 0; y < 8; y++)
            {
                // unlockedMoves keeps the rows made by CreatePlayerData, so every character slot
                // has 8 flags to fill.
                playerData.unlockedMoves[i][y] = character.unlockedMoves[y];
            }
        }
        // This is the inverse of the split in UpdateGameWithPlayerData: 2 completed worlds and 3
        // defeated give 13.
        playerData.historyCharactersDefeated = UFE.completedWorlds * 5 + UFE.defeatedCharactersInCurrentWorld;
        return playerData;
    }

    public static PlayerData ChooseBestPlayerData( PlayerData playerDataA, PlayerData playerDataB )
    {
        float playerDataAWorth = new PlayerDataWorthCalculator(playerDataA).CalculateWorth();
        float playerDataBWorth = new PlayerDataWorthCalculator(playerDataB).CalculateWorth();
        // Ties go to playerDataB, since A wins only with a strictly higher worth.
        return playerDataAWorth > playerDataBWorth ? playerDataA : playerDataB;
    }
}
