using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace FenbeTec
{
    /// <summary>
    /// Local saved game for guests: one XML file under the persistent data path.
    /// </summary>
    public class GuestStorage : PlatformStorage
    {
        #region PROPERTIES

        protected virtual string SavePath { get { return Path.Combine(Application.persistentDataPath, "guest.xml"); } }

        #endregion

        #region PUBLIC_METHODS

        /// <summary>
        /// No file gives (null, Empty), an unreadable one (null, Fail). The result is raised
        /// outside the read, so a subscriber's exception is not taken for a failed load.
        /// </summary>
        public override void Load<T>()
        {
            if (!File.Exists(SavePath))
            {
                RaiseGameLoad(null, RequestResult.Empty);
                return;
            }
            object data;
            try
            {
                using (FileStream stream = File.OpenRead(SavePath))
                {
                    data = new XmlSerializer(typeof(T)).Deserialize(stream);
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("GuestStorage load failed: " + e.Message);
                RaiseGameLoad(null, RequestResult.Fail);
                return;
            }
            RaiseGameLoad(data, RequestResult.Success);
        }

        public override void Save<T>(T data)
        {
            try
            {
                using (FileStream stream = File.Create(SavePath))
                {
                    new XmlSerializer(typeof(T)).Serialize(stream, data);
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("GuestStorage save failed: " + e.Message);
                RaiseGameSave(RequestResult.Fail);
                return;
            }
            RaiseGameSave(RequestResult.Success);
        }

        //Guests have no saved-games view; the file is only logged
        public override void ShowSavedGames()
        {
            Debug.Log("Guest saved game: " + SavePath);
        }

        #endregion
    }
}
