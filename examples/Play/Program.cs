using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.StandIn;

namespace Play
{
    /// <summary>
    /// dotnet run --project examples/Play -- [--scene NAME] [script]
    /// --scene starts straight in a stage, as the editor plays a stage scene (e.g. a test stage named after a TI_* class).
    /// Reads commands from the script, or from standard input: hold KEY, release KEY, press KEY,
    /// wait N (frames) or wait Ns (seconds), status, click PATH, slide PATH VALUE, show PATH, quit.
    /// PATH names an active object as GameObject.Find does, e.g. UI_Configuration/Next. '#' starts a comment.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var scene = args.Length > 1 && args[0] == "--scene" ? args[1] : Game.FirstScene;
            if (scene != Game.FirstScene) args = args.Skip(2).ToArray();
            var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
            Game.Start((name, loaded) => Console.WriteLine((loaded ? "scene loaded: " : "scene unloaded: ") + name), scene);
            string line;
            int number = 0;
            while ((line = input.ReadLine()) != null)
            {
                number++;
                var hash = line.IndexOf('#');
                var words = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                try
                {
                    if (!Run(words)) return 0;
                }
                catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
                {
                    Console.Error.WriteLine("line " + number + ": " + line.Trim() + ": " + e.Message);
                    return 2;
                }
            }
            Quit();
            return 0;
        }

        /// <summary>Runs one command; false after quit.</summary>
        static bool Run(string[] words)
        {
            switch (words[0])
            {
                case "hold": Host.SetKey(Key(words[1]), true); break;
                case "release": Host.SetKey(Key(words[1]), false); break;
                case "press":
                    Host.SetKey(Key(words[1]), true);
                    Frames(1);
                    Host.SetKey(Key(words[1]), false);
                    break;
                case "wait":
                    var w = words[1];
                    Frames(w.EndsWith("s") ? Game.FramesOf(float.Parse(w.TrimEnd('s'), System.Globalization.CultureInfo.InvariantCulture)) : int.Parse(w));
                    break;
                case "status": Console.WriteLine(Game.Status()); break;
                case "click": Click(words[1]); break;
                case "slide": Slide(words[1], float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture)); break;
                case "show": Console.WriteLine(Show(words[1])); break;
                case "quit": Quit(); return false;
                default: throw new ArgumentException("unknown command");
            }
            return true;
        }

        static int _verdicts;
        static string _gui = "";

        /// <summary>
        /// Frames paced at about a millisecond each, so the game's file reads on worker threads end within a frame or two, as in a running player.
        /// Prints each IntegrationTest verdict as it is given, then the last frame's GUILayout text when it changed.
        /// </summary>
        static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Host.Step();
                System.Threading.Thread.Sleep(1);
                foreach (var verdict in Host.Verdicts.Skip(_verdicts))
                    Console.WriteLine("verdict " + verdict.Key.name + ": " + verdict.Value);
                _verdicts = Host.Verdicts.Count;
            }
            var gui = string.Join(" | ", Host.GuiText);
            if (gui != _gui) Console.WriteLine("gui: " + gui);
            _gui = gui;
        }

        static T Find<T>(string path) where T : Component
        {
            var go = GameObject.Find(path);
            return (go != null ? go.GetComponent<T>() : null) ?? throw new ArgumentException(path + ": no active " + typeof(T).Name);
        }

        /// <summary>Clicks the button at the path, as a pointer would: nothing happens while it is not interactable.</summary>
        public static void Click(string path)
        {
            var button = Find<Button>(path);
            if (button.enabled && button.interactable) button.onClick.Invoke();
        }

        /// <summary>Moves the slider at the path to the value; the game reads it in its next frame.</summary>
        public static void Slide(string path, float value) { Find<Slider>(path).value = value; }

        /// <summary>
        /// One line: each button (with its text, "off" when not interactable), slider and text under the path, each
        /// shown image's sprite and each animator's state, and the listener volume.
        /// </summary>
        public static string Show(string path)
        {
            var go = GameObject.Find(path);
            if (go == null) return path + ": not shown";
            var parts = go.GetComponentsInChildren<Transform>().Select(t =>
            {
                var text = t.GetComponent<Text>();
                var selectable = t.GetComponent<Selectable>();
                if (selectable == null && text == null)
                {
                    var image = t.GetComponent<Image>();
                    var animator = t.GetComponent<Animator>();
                    var seen = new[] { image != null && image.enabled ? image.sprite?.name : null, animator?.CurrentState() }.Where(s => s != null);
                    return seen.Any() ? t.name + " " + string.Join(" ", seen) : null;
                }
                if (selectable == null) return t.parent == null || t.parent.GetComponent<Selectable>() == null ? t.name + " " + text.text : null;
                var label = selectable is Slider slider ? slider.value.ToString(System.Globalization.CultureInfo.InvariantCulture) : t.GetComponentInChildren<Text>()?.text;
                return t.name + (string.IsNullOrEmpty(label) ? "" : " " + label) + (selectable.interactable ? "" : " (off)");
            });
            return path + ": " + string.Join(" | ", parts.Where(p => p != null)) + " | volume " + AudioListener.volume.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

        static void Quit()
        {
            Host.Quit();
            Console.WriteLine("quit at frame " + Host.Frame);
        }
    }
}
