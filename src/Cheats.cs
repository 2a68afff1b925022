/*
 * Button handlers for a developer panel that add resources, save or load player data, unlock
 * characters, advance story progress and change settings through other managers. Each handler acts
 * alone; only easyCombats and showing hold state here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using FenbeTec;

public class Cheats : MonoBehaviour
{
    /// <summary>
    /// Static, so once SetEasyCombats sets it, it stays true for the session, since nothing here
    /// resets it.
    /// </summary>
    public static bool easyCombats = false;

    public Transform showHideButton;
    private bool showing;
    public void ClearPlayerPrefs()
    {
        // Removes every key, including FIRST_RUN, so the next CharacterManager.Init finds no "no"
        // value and shows the tutorial.
        PlayerPrefs.DeleteAll();
    }

    public void GivePlutonium()
    {
        ResourcesManager.Plutonium += 10;
    }

    public void GiveXP()
    {
        ResourcesManager.XP += 10;
    }

    public void GiveGold()
    {
        ResourcesManager.Gold += 1000;
    }

    public void GiveEnergy()
    {
        ResourcesManager.Energy += 3;
    }

    public void ShowSavedGamesGUI()
    {
        IdentityServicesManager.Instance.ShowSavedGames();
    }

    public void ShowAchievementsGUI()
    {
        IdentityServicesManager.Instance.ShowAchievements();
    }

    public void SaveGame()
    {
        PlayerDataManager.Instance.BuildAndSavePlayerData();
    }

    public void LoadGame()
    {
        PlayerDataManager.Instance.LoadPlayerData(playerDataLoaded);
    }

    public void playerDataLoaded(int resultCode)
    {
        if (resultCode == PlayerDataManager.ResultCodeOk)
        {
            PlayerDataManager.Instance.UpdateGameWithPlayerData();
        }
    }

    public void DecreaseEnergy()
    {
        ResourcesManager.Energy--;
    }

    public void UnlockAllCharacters()
    {
        // Loop positions 0 to Count-1 are passed as ids, which FindCharacter matches against each
        // character's index field.
        for (int i = 0; i < CharacterManager.Instance.characters.Count; i++)
        {
            CharacterManager.Instance.UnlockCharacter(i);
        }
    }

    public void ShowOrHide()
    {
        // Passing true also finds inactive buttons, so hidden ones come back; skipping the toggle
        // keeps it reachable.
        Button[] buttons = this.gameObject.GetComponentsInChildren<Button>(true);
        foreach (Button b in buttons)
        {
            if (b.gameObject != this.showHideButton.gameObject)
            {
                b.gameObject.SetActive(!showing);
            }
        }
        showing = !showing;
    }

    public void DefeatOneMoreInStory()
    {
        UFE.defeatedCharactersInCurrentWorld++;
        // Five defeats complete a world: at 4, one call makes 5, adds a completed world and resets
        // the count to 0.
        if (UFE.defeatedCharactersInCurrentWorld >= 5)
        {
            UFE.completedWorlds++;
            UFE.defeatedCharactersInCurrentWorld = 0;
        }
    }

    public void SetEasyCombats()
    {
        easyCombats = true;
    }

    public void EnableAds(bool enable)
    {
        if (enable)
        {
            AdsManager.Instance.DisableAdsFree();
        }
        else
        {
            AdsManager.Instance.EnableAdsFree();
        }
    }

    public void ResetAchievements()
    {
        Debug.LogWarning("Reset Achievements not supported");
    }

    public void LoadTestAds()
    {
        SceneManager.LoadScene("PriledexTestAdsWithoutAdsManager");
    }
}
