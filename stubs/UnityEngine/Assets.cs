// Stand-in for the Unity engine: assets (Resources, text, sprites, clips, curves), PlayerPrefs and
// JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load<Object>(path);
        }

        /// <summary>
        /// A prefab the host registered under the path, else a text file of the Resources folder
        /// named by the path without its extension. Paths are case-insensitive, as on Unity's targets.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            GameObject prefab = EngineHost.FindPrefab(path);
            if (prefab != null)
            {
                return prefab as T;
            }
            string folder = EngineHost.ResourcesFolder;
            string file = Directory.Exists(folder)
                ? Directory.EnumerateFiles(folder, "*", SearchOption.AllDirectories).FirstOrDefault(f =>
                    string.Equals(Path.ChangeExtension(Path.GetRelativePath(folder, f), null).Replace('\\', '/'), path, StringComparison.OrdinalIgnoreCase))
                : null;
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) } as T;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    /// <summary>Missing art: a blank sprite that carries only its name.</summary>
    public sealed class Sprite : Object
    {
    }

    /// <summary>Missing art: a blank clip.</summary>
    public sealed class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    /// <summary>Straight lines between keys, held flat beyond the ends; no keys gives 0.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve()
        {
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0)
            {
                return 0f;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1];
                    Keyframe b = keys[i];
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    /// <summary>Kept in a JSON file that the host names; written on Save.</summary>
    public static class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static string s_file;
        private static Store s_store = new Store();

        internal static void Open(string file)
        {
            s_file = file;
            s_store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
        }

        public static float GetFloat(string key, float defaultValue = 0f) { return s_store.floats.TryGetValue(key, out float v) ? v : defaultValue; }

        public static void SetFloat(string key, float value) { s_store.floats[key] = value; }

        public static string GetString(string key, string defaultValue = "") { return s_store.strings.TryGetValue(key, out string v) ? v : defaultValue; }

        public static void SetString(string key, string value) { s_store.strings[key] = value; }

        public static void Save()
        {
            if (s_file != null)
            {
                File.WriteAllText(s_file, JsonSerializer.Serialize(s_store));
            }
        }
    }

    /// <summary>Public fields of plain serializable classes, as Unity's JsonUtility reads and writes them.</summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions s_options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, s_options);
        }

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), s_options);
        }
    }
}
