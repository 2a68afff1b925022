using UnityEngine;

namespace FenbeTec
{
    /// <summary>
    /// Base for a platform's achievements service.
    /// </summary>
    public abstract class PlatformAchievements : MonoBehaviour
    {
        #region PUBLIC_METHODS

        public abstract void UpdateAchievementProgress(string id, int steps, int totalSteps);
        public abstract void ShowAchievements();

        #endregion
    }
}
