using System.Collections.Generic;
using UnityEngine;

namespace FenbeTec
{
    /// <summary>
    /// Local achievements for guests: progress is kept by id, never above the total.
    /// </summary>
    public class GuestAchievements : PlatformAchievements
    {
        #region ATTRIBUTES

        public Dictionary<string, int> progress = new Dictionary<string, int>();

        #endregion

        #region PUBLIC_METHODS

        public override void UpdateAchievementProgress(string id, int steps, int totalSteps)
        {
            progress[id] = steps < totalSteps ? steps : totalSteps;
        }

        //Guests have no achievements view; the progress is logged
        public override void ShowAchievements()
        {
            foreach (KeyValuePair<string, int> achievement in progress)
            {
                Debug.Log("Achievement " + achievement.Key + ": " + achievement.Value);
            }
        }

        #endregion
    }
}
