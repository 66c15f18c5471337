// Stand-in for the Unity engine; it is not Unity. The scenes in build order, each a name and a
// builder that the host registers.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly List<string> names = new List<string>();
        static readonly List<Action> builders = new List<Action>();
        static int pending = -1;
        internal static int loadedIndex = -1;

        /// <summary>Adds a scene at the end of the build order.</summary>
        public static void AddScene(string name, Action builder)
        {
            names.Add(name);
            builders.Add(builder);
        }

        /// <summary>Takes effect at the start of the next frame; an unknown name loads nothing.</summary>
        public static void LoadScene(string name) { pending = names.IndexOf(name); }

        public static void LoadScene(int index) { pending = index; }

        internal static void LoadPending()
        {
            if (pending < 0 || pending >= builders.Count) return;
            loadedIndex = pending;
            pending = -1;
            Engine.Unload();
            Engine.Build(builders[loadedIndex]);
        }

        internal static void Clear()
        {
            names.Clear();
            builders.Clear();
            pending = loadedIndex = -1;
        }
    }
}
