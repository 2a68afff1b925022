// Stand-in for the Unity engine: Application, Debug, PlayerPrefs (a file under persistentDataPath), JsonUtility, QualitySettings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Application
    {
        // The UNITY_PERSISTENT_DATA_PATH setting, read each time; created if missing.
        public static string persistentDataPath
        {
            // The path comes from the environment variable, or else a temp subfolder. Unity uses a
            // fixed folder chosen per platform and product.
            get
            {
                string p = Environment.GetEnvironmentVariable(Host.PersistentDataPathVariable);
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Path.GetTempPath(), "unity-persistent-data");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        /// <summary>
        /// Always false in this stub, even where Unity would report true in the editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static string loadedLevelName { get { return Engine.sceneName; } }
        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
        /// <summary>
        /// Only logs the URL; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Host.Write("OpenURL: " + url); }
        /// <summary>
        /// Only logs the call and keeps the process running; Unity closes the player.
        /// </summary>
        public static void Quit() { Host.Write("Quit"); }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Write(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Host.Write("Warning: " + message); }
        public static void LogError(object message) { Host.Write("Error: " + message); }
        public static void LogException(Exception exception)
        {
            Host.Write("Exception: " + exception.GetType().Name + ": " + exception.Message);
            Console.Error.WriteLine(exception);
        }
    }

    public static class QualitySettings
    {
        public static int antiAliasing { get; set; }
    }

    // Typed entries kept in <persistentDataPath>/PlayerPrefs.json, written on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, string[]> data; // key -> [type, value]
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string[]> Data
        {
            get
            {
                string path = FilePath;
                if (data == null || path != loadedFrom) Load(path);
                return data;
            }
        }

        static void Load(string path)
        {
            loadedFrom = path;
            data = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path)) : new Dictionary<string, string[]>();
        }

        internal static void Reload() { Load(FilePath); }

        static string Get(string key, string type) { return Data.TryGetValue(key, out string[] e) && e[0] == type ? e[1] : null; }
        /// <summary>
        /// Every change is written to the file at once. Unity writes PlayerPrefs to disk on Save or
        /// on quit.
        /// </summary>
        static void Set(string key, string type, string value) { Data[key] = new[] { type, value }; Save(); }

        public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, "int"); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
        public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
        public static float GetFloat(string key, float defaultValue = 0f) { string v = Get(key, "float"); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, "string") ?? defaultValue; }
        public static void SetString(string key, string value) { Set(key, "string", value); }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }
        public static void DeleteAll() { Data.Clear(); Save(); }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data)); }
    }

    // Public fields only, as Unity's serializer (System.Text.Json with fields, properties left out).
    public static class JsonUtility
    {
        /// <summary>
        /// Private fields marked SerializeField are not read or written, since IncludeFields covers
        /// public fields only. Unity's JsonUtility includes them.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers = { ti => { if (ti.Kind == JsonTypeInfoKind.Object) for (int i = ti.Properties.Count - 1; i >= 0; i--) if (ti.Properties[i].AttributeProvider is PropertyInfo) ti.Properties.RemoveAt(i); } }
            }
        };
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
        public static object FromJson(string json, Type type) { return JsonSerializer.Deserialize(json, type, options); }
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static string ToJson(object obj, bool prettyPrint) { return JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions(options) { WriteIndented = prettyPrint }); }
    }
}
