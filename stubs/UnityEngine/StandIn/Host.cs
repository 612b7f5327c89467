// Stand-in of the Unity engine: the host's calls (not Unity API). What the Unity player does for a game — scenes, frames, keys — the host asks for here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    public static class Host
    {
        /// <summary>An empty world: no objects, scenes, builders, keys or logs; time at 0.</summary>
        public static void Reset()
        {
            World.Reset();
            Input.Reset();
            Random.Reset(0);
            Debug.entries.Clear();
            IntegrationTest.verdicts.Clear();
            AudioListener.volume = 1;
            Application.dataPathField = ".";
            Physics2D.Reset();
        }

        /// <summary>Registers the code that builds a scene; LoadSceneAsync(name) runs it.</summary>
        public static void RegisterScene(string name, System.Action build) { World.builders[name] = build; }

        /// <summary>Runs the static [RuntimeInitializeOnLoadMethod] methods of the game's assembly, once before the first scene.</summary>
        public static void RunInitializeOnLoadMethods(Assembly assembly)
        {
            foreach (var type in assembly.GetTypes())
                foreach (var m in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))) m.Invoke(null, null);
        }

        /// <summary>Builds the first scene at once, as the player does at start-up.</summary>
        public static void LoadFirstScene(string name) { World.Load(name, World.builders[name]); }

        /// <summary>Marks a hierarchy as an asset (a prefab): out of the world, found by nothing, copied by Instantiate.</summary>
        public static T Prefab<T>(T go) where T : Object
        {
            World.MakeAsset(go as GameObject ?? ((Component)(Object)go).gameObject);
            return go;
        }

        public static AudioClip Clip(string name, float length) { return new AudioClip { name = name, lengthField = length }; }

        public static Sprite Sprite(string name) { return new Sprite { name = name }; }

        public static void Step() { World.Step(); }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++) World.Step();
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down) Input.held.Add(key); else Input.held.Remove(key);
        }

        /// <summary>Sends OnApplicationQuit to every running behaviour.</summary>
        public static void Quit() { World.Quit(); }

        public static string DataPath
        {
            get { return Application.dataPath; }
            set { Application.dataPathField = value; }
        }

        public static bool EchoLog
        {
            get { return Debug.echo; }
            set { Debug.echo = value; }
        }

        public static int Frame { get { return World.frame; } }

        public static IReadOnlyList<KeyValuePair<LogType, string>> Log { get { return Debug.entries; } }

        /// <summary>The GUILayout.Label texts of the last frame.</summary>
        public static IReadOnlyList<string> GuiText { get { return World.guiText; } }

        public static IReadOnlyDictionary<GameObject, string> Verdicts { get { return IntegrationTest.verdicts; } }

        public static string[] LoadedScenes { get { return World.scenes.Select(s => s.name).ToArray(); } }

        /// <summary>Told of each scene load (true) and unload (false).</summary>
        public static event Action<string, bool> SceneChanged
        {
            add { World.SceneChanged += value; }
            remove { World.SceneChanged -= value; }
        }
    }
}
