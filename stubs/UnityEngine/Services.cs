// Stand-in for the Unity engine; it is not Unity. Time, input, prefs, the application, the log and
// the leaderboard service, as plain state in memory.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
    }

    public static class Input
    {
        /// <summary>Set by the host: where the pointer is, in screen pixels.</summary>
        public static Vector3 mousePosition;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { ints[key] = value; }

        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Application
    {
        /// <summary>The last URL that OpenURL was asked to open.</summary>
        public static string lastURL;

        public static int loadedLevel { get { return SceneManager.loadedIndex; } }

        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
        public static void LoadLevel(int index) { SceneManager.LoadScene(index); }

        public static void OpenURL(string url)
        {
            Console.WriteLine("[open URL] " + url);
            lastURL = url;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>The leaderboard service: nothing leaves the machine.</summary>
    public static class Social
    {
        /// <summary>How often the leaderboard was shown.</summary>
        public static int leaderboardShown;

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("[leaderboard shown]");
            leaderboardShown++;
        }
    }
}
