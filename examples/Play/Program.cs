using System;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;

namespace Play
{
    /// <summary>
    /// dotnet run --project examples/Play -- [script]
    /// Reads commands from the script, or from standard input: hold KEY, release KEY, press KEY,
    /// wait N (frames) or wait Ns (seconds), status, quit. '#' starts a comment.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
            Game.Start((name, loaded) => Console.WriteLine((loaded ? "scene loaded: " : "scene unloaded: ") + name));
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
                case "press": Game.Press(Key(words[1])); break;
                case "wait":
                    var w = words[1];
                    Game.Frames(w.EndsWith("s") ? Game.FramesOf(float.Parse(w.TrimEnd('s'), System.Globalization.CultureInfo.InvariantCulture)) : int.Parse(w));
                    break;
                case "status": Console.WriteLine(Game.Status()); break;
                case "quit": Quit(); return false;
                default: throw new ArgumentException("unknown command");
            }
            return true;
        }

        static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

        static void Quit()
        {
            Host.Quit();
            Console.WriteLine("quit at frame " + Host.Frame);
        }
    }
}
