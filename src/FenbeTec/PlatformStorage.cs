using System;
using UnityEngine;

namespace FenbeTec
{
    /// <summary>
    /// Base for a platform's saved-game service; subclasses report through the Raise methods.
    /// </summary>
    public abstract class PlatformStorage : MonoBehaviour, IPersistentGame
    {
        #region EVENTS

        public event Action<object, RequestResult> OnGameLoad = (d, r) => { };
        public event Action<RequestResult> OnGameSave = (r) => { };

        #endregion

        #region PUBLIC_METHODS

        public abstract void Load<T>();
        public abstract void Save<T>(T data);
        public abstract void ShowSavedGames();

        #endregion

        #region PROTECTED_METHODS

        protected void RaiseGameLoad(object data, RequestResult result) { OnGameLoad(data, result); }
        protected void RaiseGameSave(RequestResult result) { OnGameSave(result); }

        #endregion
    }
}
