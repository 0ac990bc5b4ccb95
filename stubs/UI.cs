// Part of the stand-in for the Unity engine: its UI and scene loading.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {

    public class Text : Component {
        public string text;
    }

    public class Dropdown : Component {
        public int value;
    }
}

namespace UnityEngine.SceneManagement {

    public static class SceneManager {
        // The host registers how each scene is built, as its scene file would.
        public static readonly Dictionary<string, Action> scenes = new();
        public static string loaded { get; private set; }
        static string pending;

        // As in Unity, the scene is replaced at the start of the next frame.
        public static void LoadScene(string sceneName) { pending = sceneName; }

        internal static void LoadPending() {
            if (pending == null) return;
            Engine.Clear();
            loaded = pending;
            pending = null;
            scenes[loaded]();
        }
    }
}
