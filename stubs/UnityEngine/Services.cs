// Stand-in for Unity's services: PlayerPrefs (kept in memory), JsonUtility (handed on to
// Newtonsoft.Json, public fields only), Resources (data files, host-registered prefabs, blank
// placeholders for art), Debug and Application (standard output) and Social.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            return values.TryGetValue(key, out object value) && value is T typed ? typed : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class JsonUtility
    {
        class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                return type.GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => !f.IsDefined(typeof(NonSerializedAttribute))).Cast<MemberInfo>().ToList();
            }
        }

        /// <summary>An asset reference in a data file is its Resources path.</summary>
        class AssetPath : JsonConverter
        {
            public override bool CanConvert(Type type) => typeof(Object).IsAssignableFrom(type);

            public override object ReadJson(JsonReader reader, Type type, object existing, JsonSerializer serializer)
            {
                return reader.Value is string path ? Resources.Load(path, type) : null;
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                // Writes the object's name, which Load sets to the last segment of its path, where
                // Unity's JsonUtility writes an instanceID.
                writer.WriteValue(((Object)value).name);
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsOnly(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Converters = { new AssetPath() }
        };

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj, settings);
        }

        public static T FromJson<T>(string json)
        {
            // Any type with a parameterless constructor, non-public ones included, is built here,
            // ScriptableObject subclasses too, whereas Unity's FromJson rejects types derived from
            // UnityEngine.Object.
            var obj = (T)Activator.CreateInstance(typeof(T), true);
            FromJsonOverwrite(json, obj);
            return obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(json))
                    throw new JsonReaderException("The document is empty.");
                JsonConvert.PopulateObject(json, objectToOverwrite, settings);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        /// <summary>The host's part: a prefab, built once when first loaded, as Unity keeps it under
        /// a Resources folder.</summary>
        public static void AddPrefab(string path, Func<GameObject> build)
        {
            prefabs[path] = build;
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type type)
        {
            if (loaded.TryGetValue((path, type), out Object cached))
                return cached;
            Object asset = null;
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                if (File.Exists(file))
                {
                    asset = ScriptableObject.CreateInstance(type);
                    JsonUtility.FromJsonOverwrite(File.ReadAllText(file), asset);
                }
            }
            else if (type == typeof(GameObject))
            {
                if (prefabs.TryGetValue(path, out Func<GameObject> build))
                {
                    SceneData target = Engine.TargetScene;
                    Engine.TargetScene = null;
                    asset = build();
                    Engine.TargetScene = target;
                }
            }
            else
            {
                asset = (Object)Activator.CreateInstance(type, true);
            }
            if (asset != null)
                asset.name = Path.GetFileName(path);
            return loaded[(path, type)] = asset;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogFormat(string format, params object[] args) => Console.WriteLine(format, args);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    public static class Application
    {
        public static string identifier { get; set; } = "";
        public static string productName { get; set; } = "";
        public static string version { get; set; } = "";
        /// <summary>
        /// Always false here; Unity gives true while running in the editor.
        /// </summary>
        public static bool isEditor => false;

        public static void OpenURL(string url)
        {
            // Only logs the address, whereas Unity hands it to the system to open.
            Debug.Log("Open URL: " + url);
        }
    }

    public static class Social
    {
        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser
        {
            // Active starts null in this stub, so reading localUser before the host sets it
            // throws; Unity supplies a default platform.
            get { return Active.localUser; }
        }

        public static void ShowAchievementsUI()
        {
            Active.ShowAchievementsUI();
        }

        public static void ShowLeaderboardUI()
        {
            Active.ShowLeaderboardUI();
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void ShowAchievementsUI();

        void ShowLeaderboardUI();
    }
}
