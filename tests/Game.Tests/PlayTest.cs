using System;
using System.IO;
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Base of the tests that run the game as Play does: each test starts from a reset world in a
    /// temporary working folder (save data and bundles go there).
    /// </summary>
    public abstract class PlayTest : IDisposable
    {
        readonly string _folder;
        readonly string _previous;

        protected PlayTest()
        {
            _previous = Directory.GetCurrentDirectory();
            _folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_folder);
            Directory.SetCurrentDirectory(_folder);
            Host.EchoLog = false;
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(_previous);
            Directory.Delete(_folder, true);
        }

        protected static SequenceManager Sequence { get { return Finder.GetManager<SequenceManager>(); } }

        protected static bool Loaded(string scene) { return Host.LoadedScenes.Contains(scene); }

        /// <summary>Starts the game and passes the title with two key presses; returns once Forest1 is in its Game state.</summary>
        protected static void EnterForest1()
        {
            PassTheTitle();
            Assert.True(Game.Until(() => Loaded("Forest1") && Sequence.isStateGame && Player.GetComponent<PlayerControler>().input != null));
        }

        /// <summary>Starts the game and passes the title with two key presses; Forest1 is asked for.</summary>
        protected static void PassTheTitle()
        {
            Game.Start();
            Assert.True(Game.Until(() => Loaded("Title") && Sequence.isStateGame));
            Game.Frames(60);
            Game.Press(KeyCode.X);
            Game.Frames(60);
            Game.Press(KeyCode.X);
        }

        protected static GameObject Player { get { return Game.Player; } }

        /// <summary>Holds a key for some frames, then lets it go.</summary>
        protected static void Hold(KeyCode key, int frames)
        {
            Host.SetKey(key, true);
            Game.Frames(frames);
            Host.SetKey(key, false);
        }
    }
}
