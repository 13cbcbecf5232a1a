// Stand-in for the Unity engine's platform services: Application, Screen, PlayerPrefs, Debug, the
// Android bridge and Resources. Settings come from the environment: LANG (system language),
// UNITY_PLATFORM (Android, IPhonePlayer; else the desktop), UNITY_SCREEN (WIDTHxHEIGHT, else
// 1280x720) and UNITY_PREFS (the PlayerPrefs file, else PlayerPrefs.txt beside the program).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public enum SystemLanguage { English, ChineseSimplified, ChineseTraditional }

    public static class Application
    {
        public static int targetFrameRate;

        public static RuntimePlatform platform =>
            Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_PLATFORM"), out RuntimePlatform p) ? p : RuntimePlatform.LinuxPlayer;

        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                if (lang.StartsWith("zh_CN")) return SystemLanguage.ChineseSimplified;
                if (lang.StartsWith("zh_TW") || lang.StartsWith("zh_HK")) return SystemLanguage.ChineseTraditional;
                return SystemLanguage.English;
            }
        }

        /// <summary>Ends the host's run after the current frame.</summary>
        public static void Quit() => Engine.hasQuit = true;
    }

    public static class Screen
    {
        static int[] Size() =>
            (Environment.GetEnvironmentVariable("UNITY_SCREEN") ?? "1280x720").Split('x').Select(int.Parse).ToArray();

        public static int width => Size()[0];
        public static int height => Size()[1];
    }

    /// <summary>Kept in a file of KEY=VALUE lines, written on every change.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        static string file => Environment.GetEnvironmentVariable("UNITY_PREFS") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(file)) return;
            foreach (string[] kv in File.ReadAllLines(file).Select(l => l.Split('=')).Where(kv => kv.Length == 2))
                values[kv[0]] = int.Parse(kv[1]);
        }

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            File.WriteAllLines(file, values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("log " + message);
    }

    /// <summary>The phone's side of a Java object: each call is printed as "android METHOD ARGS".</summary>
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) =>
            Console.WriteLine(string.Join(" ", new object[] { "android", methodName }.Concat(args)));
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() => new T();
    }

    public static class Resources
    {
        /// <summary>The game's art is not here: each asset is a blank placeholder of that name.</summary>
        public static Object Load(string path, Type systemTypeInstance) => new Texture { name = path };
    }

    public class ExecuteInEditMode : Attribute { }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
