/*
 * Contract for saving and loading game data, with outcomes reported through events.
 */
using System;

namespace FenbeTec
{
    public interface IPersistentGame
    {
        /// <summary>
        /// Loaded data arrives as object, so handlers must cast it.
        /// </summary>
        event Action<object, RequestResult> OnGameLoad;
        
        event Action<RequestResult> OnGameSave;
    
        void Load<T>();

        void Save<T>(T data);
        
        void ShowSavedGames();
    }
}
