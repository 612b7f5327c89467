using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.StandIn;

namespace Play
{
    /// <summary>
    /// The host's part of a run: registers the scenes, writes the stand-in bundles that StageDict reads,
    /// runs Boot's start-up method, loads the first scene and steps frames.
    /// </summary>
    public static class Game
    {
        public const string FirstScene = "Init";

        /// <summary>Starts the game from its first scene (or straight from a stage, as the editor plays one) in a fresh world; data goes under the working folder.</summary>
        public static void Start(Action<string, bool> onSceneChanged = null, string firstScene = FirstScene)
        {
            Host.Reset();
            if (onSceneChanged != null) Host.SceneChanged += onSceneChanged;
            Host.DataPath = Path.Combine(Directory.GetCurrentDirectory(), "Play_Data");
            foreach (var scene in Scenes.All)
            {
                Host.RegisterScene(scene.Key, scene.Value);
                var path = StageDict.Name2Path(scene.Key);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, "Assets/Scenes/" + scene.Key + ".unity\n", Encoding.UTF8);
            }
            Host.RunInitializeOnLoadMethods(typeof(Boot).Assembly);
            Host.LoadFirstScene(firstScene);
        }

        public static void Frames(int count) { Host.Run(count); }

        public static int FramesOf(float seconds) { return Mathf.Max(1, (int)Math.Round(seconds / Time.deltaTime)); }

        /// <summary>Holds a key down for one frame.</summary>
        public static void Press(KeyCode key)
        {
            Host.SetKey(key, true);
            Host.Step();
            Host.SetKey(key, false);
        }

        /// <summary>Steps frames until the condition holds or the limit is reached; true when it held.</summary>
        public static bool Until(Func<bool> condition, int maxFrames = 20000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Host.Step();
            }
            return condition();
        }

        public static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }

        /// <summary>One line: frame, scenes, the player's state, each enemy's HP and the clips playing (name and volume).</summary>
        public static string Status()
        {
            var line = new StringBuilder();
            line.Append("frame ").Append(Host.Frame).Append(" | scenes ").Append(string.Join(",", Host.LoadedScenes));
            var player = Player;
            if (player != null)
            {
                var body = player.GetComponent<Rigidbody2D>();
                var direction = player.GetComponent<DirectionHandler>();
                var ground = player.GetComponent<GroundChecker>();
                var hp = player.GetComponent<HP_Status>();
                var stamina = player.GetComponent<Stamina_Status>();
                line.Append(" | player pos ").Append((Vector2)player.transform.position)
                    .Append(" vel ").Append(body.velocity)
                    .Append(" facing ").Append(direction != null && !direction.isRight ? "left" : "right")
                    .Append(" ground ").Append(ground.state)
                    .Append(" hp ").Append(hp.hp).Append('/').Append(hp.maxHP)
                    .Append(" stamina ").Append(stamina.stamina)
                    .Append(" anim ").Append(player.GetComponent<Animator>().CurrentState());
            }
            var enemies = GameObject.FindGameObjectsWithTag("Enemy");
            if (enemies.Length > 0)
                line.Append(" | enemies ").Append(string.Join(", ", enemies.Select(e => e.name + " hp " + (e.GetComponent<HP_Status>()?.hp.ToString() ?? "-"))));
            var sound = Finder.GetManager<SoundManager>();
            if (sound != null)
                line.Append(" | playing ").Append(string.Join(", ", sound.arrayArrayAudioSource.SelectMany(pool => pool)
                    .Where(h => h.isUsing && h.source.isPlaying).Select(h => h.source.clip.name + " " + h.source.volume.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture))));
            return line.ToString();
        }
    }
}
