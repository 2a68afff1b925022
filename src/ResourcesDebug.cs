/*
 * Keeps a debug label that lists all five resource totals. Any resource change event rewrites the
 * whole text and turns it red, then back to white after half a second. Handlers are added in Start
 * and removed in OnDestroy, so the static events stop calling this object once it is gone.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ResourcesDebug : MonoBehaviour {

    #region Private members
    Text text;

    #endregion

    #region Unity Methods
    void Start()
    {
        text = transform.GetComponentInChildren<Text>();
        ResourcesManager.OnPlutoniumChange += UpdateText;
        ResourcesManager.OnGoldChange += UpdateText;
        ResourcesManager.OnXPChange += UpdateText;
        ResourcesManager.OnEnergyChange += UpdateText;
        ResourcesManager.OnVideosToWatchChange += UpdateText;
    }
    #endregion

    #region Callbacks
    void OnPlutoniumChanged(int value)
    {

    }

    #endregion

    void OnDestroy()
    {
        ResourcesManager.OnPlutoniumChange -= UpdateText;
        ResourcesManager.OnGoldChange -= UpdateText;
        ResourcesManager.OnXPChange -= UpdateText;
        ResourcesManager.OnEnergyChange -= UpdateText;
        ResourcesManager.OnVideosToWatchChange -= UpdateText;
    }

    /// <summary>
    /// The passed value is ignored, and every total is reread from ResourcesManager.
    /// </summary>
    void UpdateText(int value)
    {
        text.text = "Plutonium: " + ResourcesManager.Plutonium + " Gold: " + ResourcesManager.Gold + " XP: " + ResourcesManager.XP + " Energy: " + ResourcesManager.Energy + " Videos: " + ResourcesManager.VideosToWatch + " ";
        text.color = Color.red;
        // Each change starts its own coroutine, so during rapid changes the color returns to white
        // half a second after the earliest one.
        StartCoroutine(WaitToRestoreTextColor());
    }

    IEnumerator WaitToRestoreTextColor()
    {
        yield return new WaitForSeconds(0.5f);
        text.color = Color.white;
    }
}
