// Stand-in for the Unity engine: Time, Debug, Application, PlayerPrefs (kept in a file in the data
// folder), Resources and Screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 0.02f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public static class Debug
    {
        /// <summary>Where the log goes; the host may point it elsewhere.</summary>
        public static TextWriter output = Console.Out;

        public static void Log(object message) { output.WriteLine(message); }
        public static void LogError(object message) { output.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { output.WriteLine("Exception: " + exception); }
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        WindowsPlayer,
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        static string dataPath = Directory.GetCurrentDirectory();

        /// <summary>
        /// Returns the folder the host set, or the working directory before that; Unity gives a
        /// per-user folder chosen by the platform.
        /// </summary>
        public static string persistentDataPath { get { return dataPath; } }
        /// <summary>
        /// Always WindowsPlayer here; Unity reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool isQuitting { get; private set; }
        public static event Action quitting;

        /// <summary>The host's part: where the game's files and PlayerPrefs are kept, without a trailing separator.</summary>
        public static void SetDataPath(string path)
        {
            Directory.CreateDirectory(path);
            dataPath = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar);
            PlayerPrefs.Load();
            isQuitting = false;
        }

        public static void Quit()
        {
            isQuitting = true;
            quitting?.Invoke();
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Unescape(parts[1]), raw = Unescape(parts[2]);
                if (parts[0] == "i") values[key] = int.Parse(raw, CultureInfo.InvariantCulture);
                else if (parts[0] == "f") values[key] = float.Parse(raw, CultureInfo.InvariantCulture);
                else values[key] = raw;
            }
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in values)
            {
                string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string raw = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                sb.Append(kind).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(raw)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString());
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Every set rewrites the whole file here; Unity keeps changes in memory until
        /// PlayerPrefs.Save or quitting.
        /// </summary>
        static void Set(string key, object value) { values[key] = value; Save(); }

        public static void SetString(string key, string value) { Set(key, value); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
    }

    public static class Resources
    {
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public class AsyncOperation : YieldInstruction
    {
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 and settable here; in Unity these report the real window and are
        /// read-only.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }
}
