// Stand-in of the Unity engine: Time, Debug, Application, Screen, layers, GUI/Gizmos (nothing is drawn) and Unity Test Tools' IntegrationTest.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Fixed step: every message sees 0.02 s.</summary>
        public static float deltaTime { get { return World.DeltaTime; } }
        public static float realtimeSinceStartup { get { return (float)World.time; } }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        internal static readonly List<KeyValuePair<LogType, string>> entries = new List<KeyValuePair<LogType, string>>();
        internal static bool echo = true;

        static void Write(LogType type, object message)
        {
            var text = message == null ? "Null" : message.ToString();
            entries.Add(new KeyValuePair<LogType, string>(type, text));
            if (echo) Console.WriteLine(type + ": " + text);
        }

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }

        /// <summary>Pauses the editor in Unity; here it is only logged.</summary>
        public static void Break() { Write(LogType.Log, "Debug.Break"); }
    }

    public static class Application
    {
        internal static string dataPathField = ".";
        public static string dataPath { get { return dataPathField; } }
        public static string unityVersion { get { return "5.6.0f3 (stand-in)"; } }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public struct LayerMask
    {
        /// <summary>The project's layer table: the built-in layers and the named ones the game uses.</summary>
        static readonly string[] names = CreateNames();

        static string[] CreateNames()
        {
            var n = new string[32];
            n[0] = "Default"; n[1] = "TransparentFX"; n[2] = "Ignore Raycast"; n[4] = "Water"; n[5] = "UI";
            string[] game = { "Ground", "GlideGround", "PlayerBody", "EnemyBody", "BodyOnlyEnemy", "DeadBody", "GroundPoint" };
            for (int i = 0; i < game.Length; i++) n[8 + i] = game[i];
            return n;
        }

        int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }

        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }

        public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? names[layer] ?? "" : ""; }
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static void DrawTexture(Rect position, Texture image) { }
    }

    /// <summary>Draws nothing: the frame's labels are collected for the host to print.</summary>
    public static class GUILayout
    {
        public static void Label(string text) { World.guiText.Add(text); }
    }

    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    /// <summary>Unity Test Tools' verdicts: logged, the first one per test object kept for the host.</summary>
    public static class IntegrationTest
    {
        internal static readonly Dictionary<GameObject, string> verdicts = new Dictionary<GameObject, string>();

        static void Verdict(GameObject testObject, string verdict)
        {
            Debug.Log("IntegrationTest " + verdict + ": " + (testObject == null ? "(none)" : testObject.name));
            if (testObject != null && !verdicts.ContainsKey(testObject)) verdicts[testObject] = verdict;
        }

        public static void Pass(GameObject go) { Verdict(go, "Pass"); }
        public static void Fail(GameObject go) { Verdict(go, "Fail"); }
        public static void Fail(GameObject go, string reason) { Verdict(go, "Fail (" + reason + ")"); }
    }
}

namespace UnityEngine.Assertions
{
    // Imported by the game's scripts, none of whose members is called; a namespace from another assembly needs a type to exist.
    public static class Assert { }
}
