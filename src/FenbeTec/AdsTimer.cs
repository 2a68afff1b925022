using UnityEngine;

namespace FenbeTec
{
    /// <summary>
    /// Counts unscaled real time, so a paused game (timeScale 0) still counts. A timer never
    /// started is finished.
    /// </summary>
    public class AdsTimer
    {
        #region ATTRIBUTES

        private float waitTime;
        private float startTime;
        private bool started = false;

        #endregion

        public AdsTimer(float waitTime)
        {
            this.waitTime = waitTime;
        }

        #region PUBLIC_METHODS

        public void Start()
        {
            startTime = Time.realtimeSinceStartup;
            started = true;
        }

        public bool IsFinished()
        {
            return !started || Time.realtimeSinceStartup - startTime >= waitTime;
        }

        #endregion
    }
}
