using UnityEngine;
using System.Collections.Generic;
using FenbeTec;
using System.Text;
using System.IO;
using UnityEngine.SceneManagement;
using System.Linq;


/*
 * Se va a encargar de gestionar los personajes de UFE que vamos a utilizar en el juego.
 * Sera el medio a traves del cual podamos acceder tanto a los prefabs en UFE como a los 
 * sprites de la vista previa y a la misma textura del personaje.
 */

public class CharacterManager : Singleton<CharacterManager>
{
    public List<Character> characters;
    public List<Character> tutorialChars;
    static public int championToUnlock;
    bool isStarted = false;
    public AudioClip Rayo;
    static public List<Character> readyToUnlock = new List<Character>();
    private List<Character> noPortraitCharacters;
    /// <summary>
    /// Ascending by index; subtraction cannot overflow for the small roster indices kept here.
    /// </summary>
    static private int CompareListByIndex(Character c1, Character c2) {
        return (c1.index - c2.index);
    }

    bool ratedShow;
    public GameObject RateMePanel;

    void Start()
    {
        this.Init();
    }

    public bool smallPortraitsCaptured = false;

    public void Init()
    {   
        Debug.Log("Character Manager Start. isStarted: " + isStarted);

        // Sorted first so list position follows index order for every later lookup and unlock
        // pass.
        characters.Sort(CompareListByIndex);

        // Any FIRST_RUN value other than "no", including the empty default, takes the tutorial
        // path.
        if (PlayerPrefs.GetString("FIRST_RUN") == "no")
        {
            //This will update the game with updated data.               
            Singleton<PlayerDataManager>.Instance.UpdateGameWithPlayerData();

            //This will try to download all missing portraits for unlocked characters,
            //assuming that is failed to download it before.
            CheckMissingPortraitsAndDownload();

            // Player data is applied and portrait downloads are started before the scene change,
            // so this object must outlive the load for the download chain to finish.
            SceneManager.LoadScene("LoadingAsync");
        }
        else
        {
            Singleton<TutorialManager>.Instance.showTutorial();
        }

        isStarted = true;
    }

    public void pickEarthOrAlienGoodOrEvil(bool earth, bool good)
    {
        foreach (Character c in characters)
        {
            if (c.Earth == earth && c.Good == good)
                tutorialChars.Add(c);
        }
    }


    public Sprite GetRandomUnlockedPortrait() {
        List<Character> unlockedCharacters = FindUnlockedCharacters();
        int len = unlockedCharacters.Count;
        print("unlocked Count " + len);
        // Random.Range with ints excludes the upper bound, so 0..len-1; with no unlocked
        // characters there is no portrait to give.
        if (len == 0)
            return null;
        int indexL = Random.Range(0, len);
        Character c = unlockedCharacters[indexL];
        Texture2D tex = DownloadImage.Instance.LoadBigPortraitFromDisk(c.index);
        Sprite sprite = null;
        // A missing portrait on disk yields a null sprite, which callers must handle.
        if (tex != null)
        {
            sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(.5f, .5f));
        }
        return sprite;
    }

    public List<Character> FindUnlockedCharacters() {
        List<Character> result = new List<Character>();
        foreach (Character chara in characters) {
            // Level 3 is the unlocked state throughout this class.
            if (chara.level == 3) {
                result.Add(chara);
            }
        }
        return result;
    }

    //Check if missing portraits for unlocked characters and download them
    public void CheckMissingPortraitsAndDownload() {
        noPortraitCharacters = DiscoverUnlockedCharactersWithNoPortrait();
        DownloadPortraitForNextCharacter();
    }

    /// <summary>
    /// Downloads run one at a time; each success callback removes the head and starts the next.
    /// </summary>
    private void DownloadPortraitForNextCharacter() {

        if (noPortraitCharacters.Count != 0)
        {
            int characterId = noPortraitCharacters[0].index;
            print("about to download " + characterId);
            // The portrait may have appeared since discovery, so it is skipped by reporting
            // success directly.
            if (!DownloadImage.Instance.ExistsPortraitInDisk(characterId)) {
                StartCoroutine(DownloadImage.Instance.DownloadPortrait(characterId, HandleMissingPortraitDownloaded));
            }
            else
            {
                HandleMissingPortraitDownloaded(0);
            }
        }
        else 
        {
            print("missing portraits downloaded");
        }
        Resources.UnloadUnusedAssets();
    }

    private void HandleMissingPortraitDownloaded(int resultCode) {
        // Any nonzero code stops the chain and leaves the remaining characters queued until the
        // next check. A chain started before the last check may find the list already emptied.
        if (resultCode == 0 && noPortraitCharacters.Count != 0)
        {
            //Remove character from missing portrait list
            noPortraitCharacters.RemoveAt(0);
            //Download next portrait
            DownloadPortraitForNextCharacter();
        }
    }

    //Find all the unlocked characters for which we don't have the portrait in disk
    private List<Character> DiscoverUnlockedCharactersWithNoPortrait() {
        List<Character> characterIds = new List<Character>();
        foreach (Character chara in characters) {
            bool isCharaUnlocked = chara.level == 3;
            if (isCharaUnlocked) {
                if (!DownloadImage.Instance.ExistsPortraitInDisk(chara.index)) {
                    characterIds.Add(chara);
                }
            }
        }
        return characterIds;
    }

    public void UnlockCharacter(int characterId)
    {
        Character chara = FindCharacter(characterId);
        // Setting level 3 is what every unlocked filter here tests for.
        chara.level = 3;

        // Unlock default moves for the character
        chara.equippedKickMove = -1;
        chara.equippedPunchMove = -1;

        // Progress is recomputed from the full unlocked count, so repeated unlocks of one
        // character do not inflate it.
        UpdateUnlockedCharacterAchievements();
    }

    private void UpdateUnlockedCharacterAchievements()
    {
        // The two arrays are paired by position; both must keep the same length and order.
        string[] characterUnlockAchievements = new string[]
        {
            AchievementIds.superHeroGang,
            AchievementIds.superHeroSquad,
            AchievementIds.superHeroPlatoon,
            AchievementIds.superHeroArmy,
            AchievementIds.superHeroNation
        };

        int[] totalSteps = new int[]
        {
            AchievementIds.superHeroGangTotalSteps,
            AchievementIds.superHeroSquadTotalSteps,
            AchievementIds.superHeroPlatoonTotalSteps,
            AchievementIds.superHeroArmyTotalSteps,
            AchievementIds.superHeroNationTotalSteps,
        };


        int unlockedCount = FindUnlockedCharacters().Count;
        for (int i = 0; i < characterUnlockAchievements.Length; i++)
        {
            Singleton<IdentityServicesManager>.Instance.UpdateAchievementProgress(
                characterUnlockAchievements[i], unlockedCount, totalSteps[i]);

        }
    }

    private bool IsCharacterSavedAsUnlocked(Character character)
    {
        return PlayerDataManager.playerData.isCharacterUnlocked[character.index];
    }

    public void showRateMe()
    {
        // Shown at most once per session, only after two minutes of real time and only while the
        // rate flag is unset.
        if (PlayerPrefs.GetInt(Database.KEY_RATEME, 0) == 0 && Time.realtimeSinceStartup > 120 && ratedShow == false)
        {
            ratedShow = true;
            GameObject rateme = Instantiate(RateMePanel);
        }

    }
    public int unlock_Random_Champion()
    {
        // readyToUnlock is static, so it is cleared first: each call draws from the characters
        // locked now.
        readyToUnlock.Clear();
        foreach (Character chara in characters)
        {
            if (chara.level < 3)
                readyToUnlock.Add(chara);
        }
        // With everything unlocked the player gets 15 dragon souls instead and -1 is returned.
        if (readyToUnlock.Count == 0)
        {
            DragonSouls.Instance.dragonSouls += 15;
            return -1;
        }
        // championToUnlock holds the position in readyToUnlock, not the character index.
        championToUnlock = Random.Range(0, readyToUnlock.Count);
        return readyToUnlock[championToUnlock].index;
    }

    // this code assumes character.index == indexUFE.
    // This reads the vector of UFE characters and grabs the small portrait of each character without one.
    public void CaptureSmallPortraits()
    {
        foreach (Character c in characters)
        {
            if (c.Portraits == null)
            {
                // Relies on UFE's character array being ordered by the same index; age is checked
                // as that index and a mismatch is only logged.
                CharacterInfo characterInfo = UFE.config.characters[c.index];
                if (characterInfo.age != c.index)
                    Debug.LogError("Index mismatch");
                Sprite aux = Sprite.Create(characterInfo.profilePictureSmall, new Rect(0, 0, characterInfo.profilePictureSmall.width, characterInfo.profilePictureSmall.height), new Vector2(.5f, .5f));
                c.Portraits = aux;
            }
        }
        smallPortraitsCaptured = true;

    }

    public bool AreAllCharactersUnlocked() {
        List<Character> lockedChars = GetLockedCharacters();
        return lockedChars.Count == 0;
    }

    // Gets all characters locked
    public List<Character> GetLockedCharacters() {
        List<Character> result = new List<Character>();
        foreach(Character chara in characters) {
            if (chara.level != 3) {
                result.Add(chara);
            }
        }
        return result;
    } 

    // Gets a random character that is locked
    public Character GetRandomLockedCharacter() {
        Character chara = null;
        if (!this.AreAllCharactersUnlocked()) {
            List<Character> lockedChars = this.GetLockedCharacters();
            int index = Random.Range(0, lockedChars.Count);
            chara = lockedChars[index];
        }
        return chara;
    }

    // Retrieves a character given it's ID
    public Character FindCharacter(int characterId) {
        Character chara = null;
        int charaCount = 0;
        // Linear scan stopping at the first match; returns null when absent, which UnlockCharacter
        // then dereferences.
        while (chara == null && charaCount < characters.Count) {
            if (characterId == characters [charaCount].index) {
                chara = characters [charaCount];
            }
            charaCount++;
        }
        if (chara == null) {
            Debug.LogError ("Character not found");
        }
        return chara;
    }
}
