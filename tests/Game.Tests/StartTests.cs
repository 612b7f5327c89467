/*
 * Starts the game and checks the path from start-up through the title into Forest1. The tests then
 * check walking, jumping and sitting by holding or pressing keys for counted frames and reading
 * back the player's position, velocity, animator state and action flags. Most tests enter through
 * EnterForest1, so they begin with the player at x -8 facing right on the ground. JumpHeight is
 * the shared helper that measures a jump and can record the animator states it passes through.
 */
using System.Collections.Generic;
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    /// <summary>Jobs 1-5: start-up, title to the first stage, walk, jump, sit.</summary>
    public class StartTests : PlayTest
    {
        [Fact]
        public void StartUpLoadsResidentSetsUpTheManagersAndAsksForTitle()
        {
            Game.Start();
            Assert.True(Game.Until(() => Loaded("Title") && Sequence.isStateGame));

            // The exact list shows that nothing else was loaded and that Resident and Transition
            // stay loaded alongside Title.
            Assert.Equal(new[] { "Resident", "Transition", "Title" }, Host.LoadedScenes);
            Assert.True(Finder.GetManager<AllManager>().GetEndNewSceneSetup());
            Assert.NotNull(Finder.GetManager<DamageManager>());
            Assert.NotNull(Finder.GetManager<EnemyManager>());
        }

        [Fact]
        public void TitleKeysLeadToForest1WithThePlayerAtItsEntranceAndTheStageMusic()
        {
            EnterForest1();

            Assert.DoesNotContain("Title", Host.LoadedScenes);
            // Rounded to two decimals, the player starts at the entrance x of -8.
            Assert.Equal(-8, Player.transform.position.x, 2);
            Assert.True(Player.GetComponent<DirectionHandler>().isRight);
            var bgm = Finder.GetManager<SoundManager>().arrayArrayAudioSource[(int)SOUND_TYPE.BGM];
            Assert.Contains(bgm, h => h.source.isPlaying && h.source.clip == Assets.BgmForest);
        }

        [Fact]
        public void NoControlDuringTheKeyFreeTime()
        {
            Game.Start();
            // These are the same steps as PassTheTitle, but the wait is for the background
            // animator's title state in Forest1 rather than for the Game state, which lands in the
            // window before control is given.
            Game.Until(() => Loaded("Title") && Sequence.isStateGame);
            Game.Frames(60);
            Game.Press(KeyCode.X);
            Game.Frames(60);
            Game.Press(KeyCode.X);
            var ui = Finder.GetManager<UIManager>();
            Assert.True(Game.Until(() => Loaded("Forest1") && ui.animatorBG != null && ui.animatorBG.CurrentState() == "title"));

            // Setup waits for every GroundChecker to land before the stage starts.
            Assert.True(Player.GetComponent<GroundChecker>().isGround);
            // Twenty frames of right during this window neither start the Game state nor move the
            // player.
            Hold(KeyCode.RightArrow, 20);
            Assert.False(Sequence.isStateGame);
            Assert.Equal(-8, Player.transform.position.x, 2);
        }

        [Fact]
        public void WalkMovesThePlayerAndTurnsItTheWayItWalks()
        {
            EnterForest1();

            Hold(KeyCode.RightArrow, 50);
            // With precision 0 both values are rounded to whole numbers, so fifty frames of
            // walking from -8 must end between -5.5 and -4.5.
            Assert.Equal(-5, Player.transform.position.x, 0);
            Assert.True(Player.GetComponent<DirectionHandler>().isRight);

            Hold(KeyCode.LeftArrow, 20);
            Assert.False(Player.GetComponent<DirectionHandler>().isRight);
            // Twenty frames to the left turn the player and bring it back below -5.5.
            Assert.True(Player.transform.position.x < -5.5f);
        }

        [Fact]
        public void WalkStopsAtAnEnemyBody()
        {
            EnterForest1();
            // The blocker sits on the EnemyBody layer at x -7 with a 0.6 wide trigger box, and
            // walking right must stop the player between -7.7 and -7.3.
            var enemy = Build.Obj("blocker", Player.transform.parent, "Untagged", "EnemyBody", -7, -0.25f);
            Build.Add<Rigidbody2D>(enemy, b => b.isKinematic = true);
            Build.Box(enemy, 0.6f, 1.4f, trigger: true);

            Hold(KeyCode.RightArrow, 50);
            Assert.InRange(Player.transform.position.x, -7.7f, -7.3f);
        }

        /// <summary>The jump's height; each animator state it passes through is added to states with the vertical speed it was entered at.</summary>
        static float JumpHeight(int holdFrames, List<(string state, float up)> states = null)
        {
            var start = Player.transform.position.y;
            var top = start;
            Host.SetKey(KeyCode.C, true);
            // C is held from the first frame and let go at frame holdFrames, and the highest y
            // over 120 frames gives the rise. For example, JumpHeight(1) releases after a single
            // frame.
            for (int i = 0; i < 120; i++)
            {
                if (i == holdFrames) Host.SetKey(KeyCode.C, false);
                Game.Frames(1);
                top = Mathf.Max(top, Player.transform.position.y);
                var state = Player.GetComponent<Animator>().CurrentState();
                // A state is recorded only when it differs from the last one recorded, so the list
                // holds transitions together with the vertical speed at each entry.
                if (states != null && (states.Count == 0 || states[states.Count - 1].state != state))
                    states.Add((state, Player.GetComponent<Rigidbody2D>().velocity.y));
            }
            // The key is released again in case holdFrames is 120 or more, and the helper then
            // waits up to 200 frames for landing.
            Host.SetKey(KeyCode.C, false);
            Assert.True(Game.Until(() => Player.GetComponent<GroundChecker>().isGround, 200));
            return top - start;
        }

        [Fact]
        public void JumpRisesHigherTheLongerItIsHeldAndLands()
        {
            EnterForest1();

            var tap = JumpHeight(1);
            // The player gets a few grounded frames before the second, measured jump starts.
            Game.Frames(5);
            var states = new List<(string state, float up)>();
            var held = JumpHeight(30, states);

            Assert.True(tap > 0.5f);
            Assert.True(held > tap + 1);
            // The first entry is still stand because the state is read after the first frame.
            Assert.Equal(new[] { "stand", "jump_up_start", "fall_start", "fall_loop", "stand" }, states.Select(s => s.state));
            // fall_start is entered with a negative vertical speed, so the fall state begins only
            // once the player is descending.
            Assert.True(states[2].up < 0);
            Assert.InRange(Player.transform.position.y, -0.3f, -0.2f);
        }

        [Fact]
        public void JumpIsRefusedInTheAirAndWhileSitting()
        {
            EnterForest1();
            var body = Player.GetComponent<Rigidbody2D>();

            Game.Press(KeyCode.C);
            // Once the player is falling, a second C press must leave the vertical speed negative,
            // which means no jump is made in the air.
            Assert.True(Game.Until(() => body.velocity.y < 0));
            Game.Press(KeyCode.C);
            Assert.True(body.velocity.y < 0);
            Assert.True(Game.Until(() => Player.GetComponent<GroundChecker>().isGround));

            // Down stays held for the rest of the test, so the later C press happens while the
            // player is sitting.
            Host.SetKey(KeyCode.DownArrow, true);
            Game.Frames(5);
            Game.Press(KeyCode.C);
            Game.Frames(10);
            Assert.Equal(0, body.velocity.y, 2);
            Assert.False(Player.GetComponent<JumpAction>().isJumping);
        }

        [Fact]
        public void SitHoldsThePlayerDownWithoutWalking()
        {
            EnterForest1();

            // Down is held two frames before right, so the sit is already active and the walk must
            // leave x at -8.
            Host.SetKey(KeyCode.DownArrow, true);
            Game.Frames(2);
            Hold(KeyCode.RightArrow, 30);
            Assert.True(Player.GetComponent<SitAction>().isSitting);
            Assert.Equal(-8, Player.transform.position.x, 2);

            Host.SetKey(KeyCode.DownArrow, false);
            Game.Frames(2);
            Assert.False(Player.GetComponent<SitAction>().isSitting);
        }
    }
}
