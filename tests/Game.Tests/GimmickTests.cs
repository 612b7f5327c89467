/*
 * Checks the stage gimmicks of Forest1 and Forest2: doors that carry the player between stages, a
 * slow area and slimes, a swamp that sinks the player, the camera rig and the layers that follow
 * it, a book that pans to a stage map, and an insect that wanders or circles the player. Helpers
 * read world positions and the move rate, place the player at a given x with y fixed at -0.25, and
 * walk with a held key. Most tests start in Forest2 through EnterForest2, which reaches it through
 * Forest1's door rather than by loading it directly.
 */
using Play;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    /// <summary>Jobs 13, 14, 20, 21, 23: slow and sink, doors, cameras, the stage select book, the small insect.</summary>
    public class GimmickTests : PlayTest
    {
        /// <summary>
        /// Find fails with a null reference if nothing matches the path, and the position is cut to
        /// 2D.
        /// </summary>
        static Vector2 At(string path) { return GameObject.Find(path).transform.position; }

        static Vector2 Camera { get { return GameObject.FindWithTag("MainCamera").transform.position; } }

        /// <summary>
        /// In these tests the rate is 1 when nothing slows the player and 0.5 in the slow area or
        /// under a slime's slow.
        /// </summary>
        static float Rate { get { return Player.GetComponent<MoveAction>().currentAdditiveRate; } }

        static void PlaceAt(float x) { Player.transform.position = new Vector3(x, -0.25f, 0); }

        /// <summary>
        /// The same held-key walk as in CombatTests, with the same limit of 1500.
        /// </summary>
        static void WalkUntil(KeyCode key, System.Func<bool> condition)
        {
            Host.SetKey(key, true);
            Assert.True(Game.Until(condition, 1500));
            Host.SetKey(key, false);
        }

        /// <summary>Walks Forest1's player through the door at its far right; returns once Forest2's player has control.</summary>
        static void EnterForest2()
        {
            EnterForest1();
            // x = 28 is just left of Forest1's far-right door.
            PlaceAt(28);
            WalkUntil(KeyCode.RightArrow, () => Loaded("Forest2"));
            // The helper also waits for the new player's input to be set, so that the test's key
            // presses reach it.
            Assert.True(Game.Until(() => Sequence.isStateGame && Player.GetComponent<PlayerControler>().input != null));
        }

        [Fact]
        public void DoorsWalkThePlayerOnAndChangeTheStageToTheNamedEntrance()
        {
            EnterForest1();
            var first = Player;
            PlaceAt(28);
            // Touching the door delegates control, and the door object is no longer found under
            // Root.
            WalkUntil(KeyCode.RightArrow, () => first.GetComponent<PlayerControler>().delegated);
            Assert.Null(GameObject.Find("Root/door_forest2"));
            Hold(KeyCode.LeftArrow, 1);
            // A Left press while the door has control must leave MoveAction's speed at 1.
            Assert.Equal(1, first.GetComponent<MoveAction>().speed);

            Assert.True(Game.Until(() => Loaded("Forest2") && Sequence.isStateGame));
            Assert.False(Loaded("Forest1"));
            // Forest2 is entered at x = -16 facing right. Walking back left arrives in Forest1 at
            // x = 26 facing left, with only one of the two stages loaded at a time.
            Assert.Equal(-16, Player.transform.position.x, 1);
            Assert.True(Player.GetComponent<DirectionHandler>().isRight);

            WalkUntil(KeyCode.LeftArrow, () => Loaded("Forest1") && Sequence.isStateGame);
            Assert.False(Loaded("Forest2"));
            Assert.Equal(26, Player.transform.position.x, 1);
            Assert.False(Player.GetComponent<DirectionHandler>().isRight);
        }

        [Fact]
        public void TheSlowAreaAndTheSlimesSlowLowerTheMoveRateUntilLeftOrOver()
        {
            EnterForest2();
            WalkUntil(KeyCode.RightArrow, () => Player.transform.position.x > -7);
            // Past x = -7 the rate is 0.5 and the velocity is 1.5, half of a base speed of 3.
            Assert.Equal(0.5f, Rate);
            Assert.Equal(1.5f, Player.GetComponent<Rigidbody2D>().velocity.x, 2);
            WalkUntil(KeyCode.RightArrow, () => Player.transform.position.x > -3.5f);
            // Past x = -3.5 the area has been left and the rate is back to 1.
            Assert.Equal(1, Rate);

            var target = Player.GetComponent<AttackTarget>();
            // The walk goes on until a Slow_Status is attached, which costs 1 HP.
            WalkUntil(KeyCode.RightArrow, () => target.GetAdditiveStatus<Slow_Status>() != null);
            Game.Frames(1);
            Assert.Equal(0.5f, Rate);
            Assert.Equal(9, Player.GetComponent<HP_Status>().hp);
            // The rate is still 0.5 after 1.9 s and back to 1 within ten more frames, at which
            // point the status must have been removed.
            Game.Frames(Game.FramesOf(1.9f));
            Assert.Equal(0.5f, Rate);
            Assert.True(Game.Until(() => Rate == 1, 10));
            Assert.Null(target.GetAdditiveStatus<Slow_Status>());
        }

        [Fact]
        public void TheSwampSinksThePlayerWhoWalksOutOrDiesPastDeadDepth()
        {
            EnterForest2();
            var sink = Player.GetComponent<SinkAction>();
            PlaceAt(4);
            float deepest = 0;
            // deepest keeps the maximum depth seen. The walk from x = 4 ends when depth returns to
            // 0 after sinking, and the deepest point must lie between 0.5 and 0.9.
            WalkUntil(KeyCode.RightArrow, () => (deepest = Mathf.Max(deepest, sink.depth)) > 0 && sink.depth == 0);
            Assert.InRange(deepest, 0.5f, 0.9f);

            // Turning back and stopping before x = 8 leaves the player in the swamp to sink until
            // it dies.
            WalkUntil(KeyCode.LeftArrow, () => Player.transform.position.x < 8);
            Assert.True(Game.Until(() => Player.GetComponent<DeadAction>().isDied, 150));
            Assert.Equal(0, Player.GetComponent<HP_Status>().hp);
            Assert.True(Game.Until(() => Finder.GetManager<PlayerManager>().isGameOver, 300));
            Assert.Equal("sink", Player.GetComponent<Animator>().CurrentState());
            // A dead player stays where it sank: the area no longer restarts the sink (and kills it again).
            Assert.InRange(sink.depth, 1, 1.02f);

            // Nor when it dies at the swamp's edge, touching the resume area too.
            Assert.True(Game.Until(() => { Game.Press(KeyCode.X); return Player != sink.gameObject && Sequence.isStateGame; }, 500));
            // sink must be read again from the new player, because the old reference belongs to
            // the replaced object.
            sink = Player.GetComponent<SinkAction>();
            PlaceAt(6.1f);
            Assert.True(Game.Until(() => Finder.GetManager<PlayerManager>().isGameOver, 300));
            Assert.InRange(sink.depth, 1, 1.02f);
        }

        [Fact]
        public void TheCameraRigFollowsThePlayerAlongTheRailWithTheLayersThatFollowIt()
        {
            EnterForest2();
            // On entry the camera is at (-10, 2).
            Assert.Equal(new Vector2(-10, 2), Camera);

            PlaceAt(20);
            Game.Frames(1);
            // One frame after the player is placed at x = 20, the camera must be within 0.05 of
            // (20, 3). The background is then at x = 5, the mask matches the camera, and the light
            // sits one unit above the player.
            Assert.True(Vector2.Distance(new Vector2(20, 3), Camera) < 0.05f);
            Assert.Equal(5, At("Root/background").x, 1);
            Assert.Equal(Camera, At("Root/mask"));
            Assert.Equal((Vector2)Player.transform.position + Vector2.up, At("Root/light"));
        }

        [Fact]
        public void TheBookPansToTheMapWhereTheCursorSnapsToAnIconAndJumpPansBack()
        {
            EnterForest2();
            var book = GameObject.Find("Root/book").GetComponent<SpriteRenderer>();
            // The book sprite turns on when the player reaches it. X then hands control over and
            // pans the camera to MapSelect/move_pos.
            WalkUntil(KeyCode.RightArrow, () => book.enabled);
            Game.Press(KeyCode.X);
            Assert.True(Player.GetComponent<PlayerControler>().delegated);
            Assert.True(Game.Until(() => GameObject.Find("map_cursor"), 100));
            var cursor = GameObject.Find("map_cursor").GetComponent<StageSelectCursor>();
            Assert.Equal(At("MapSelect/move_pos"), Camera);

            // Held Right moves the cursor until it enters icon_forest2. Once isEnter clears, the
            // cursor must sit on the icon's position.
            WalkUntil(KeyCode.RightArrow, () => cursor.enterObject?.name == "icon_forest2");
            Assert.True(Game.Until(() => !cursor.isEnter, 30));
            Assert.Equal(At("MapSelect/icon_forest2"), (Vector2)cursor.transform.position);

            // C pans back: control returns, the camera is at (-10, 2) again, the cursor is
            // inactive, and the book is still shown.
            Game.Press(KeyCode.C);
            Assert.True(Game.Until(() => !Player.GetComponent<PlayerControler>().delegated, 100));
            Assert.Equal(new Vector2(-10, 2), Camera);
            Assert.False(cursor.gameObject.activeSelf);
            Assert.True(book.enabled);
        }

        [Fact]
        public void TheInsectWandersInItsAreaAndCirclesThePlayersBodyWhileItIsNear()
        {
            EnterForest2();
            var insect = GameObject.Find("kagimushi").transform;
            var area = GameObject.Find("kagimushi_area").GetComponent<Collider2D>();
            PlaceAt(12);
            Vector2 start = insect.position;
            // Frames(1) runs in the loop's increment, so the area check happens before each step,
            // 150 times.
            for (int i = 0; i < 150; i++, Game.Frames(1))
                Assert.True(area.OverlapPoint(insect.position));
            // The insect must also have moved from where it started.
            Assert.NotEqual(start, (Vector2)insect.position);

            PlaceAt(19);
            var body = Player.transform.Find("body");
            // At x = 19 the insect must come within 2 of the body and then stay within 2.01 for
            // 150 frames.
            Assert.True(Game.Until(() => Vector2.Distance(insect.position, body.position) <= 2, 150));
            for (int i = 0; i < 150; i++, Game.Frames(1))
                Assert.True(Vector2.Distance(insect.position, body.position) <= 2.01f);
        }
    }
}
