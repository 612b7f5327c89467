/*
 * Checks the Forest1 enemies that behaviour trees run: the walker approaching, hitting and dying,
 * the grabber binding the player, the thrower lobbing rocks, a tree supplied with no JSON asset,
 * and animation events reaching their handlers. Tests find enemies by tag and name and move the
 * player by setting its position directly. They then step frames and read component state, save
 * data and spawned children. Key presses inside Game.Until conditions repeat an attack on every
 * checked frame.
 */
using System.Linq;
using ARPG.BehaviourTree;
using Play;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    /// <summary>Jobs 11, 12, 22, 24, 25: the behaviour-tree enemies of Forest1 and their animation events.</summary>
    public class EnemyTests : PlayTest
    {
        static GameObject Enemy(string name)
        {
            // Single throws unless exactly one Enemy-tagged object has the name, so a duplicate or
            // missing enemy fails the test here.
            return GameObject.FindGameObjectsWithTag("Enemy").Single(e => e.name == name);
        }

        static void MovePlayer(float x)
        {
            // The move is instant rather than walked; y is kept and z is set to 0.
            Player.transform.position = new Vector3(x, Player.transform.position.y, 0);
        }

        [Fact]
        public void WalkerComesToThePlayerHitsItReactsToTheHammerAndDiesSettingItsFlag()
        {
            EnterForest1();
            var walker = Enemy("walker");
            var hp = Player.GetComponent<HP_Status>();
            MovePlayer(-0.5f);

            // The walker closes in until its hit lands. It must stop between 0.6 and 0.8, facing
            // left toward the player at -0.5.
            Assert.True(Game.Until(() => hp.hp < 10, 300));
            Assert.InRange(walker.transform.position.x, 0.6f, 0.8f);
            Assert.False(walker.GetComponent<DirectionHandler>().isRight);

            var walkerHp = walker.GetComponent<HP_Status>();
            // X is pressed inside the condition on every checked frame, so attacks repeat until
            // the walker drops below 3 HP and later until it reaches 0.
            Assert.True(Game.Until(() => { Game.Press(KeyCode.X); return walkerHp.hp < 3; }, 200));
            Assert.Equal("damaged", walker.GetComponent<Animator>().CurrentState());
            Assert.True(Game.Until(() => { Game.Press(KeyCode.X); return walkerHp.hp == 0; }, 400));
            Assert.True(Game.Until(() => walker.GetComponent<Animator>().CurrentState() == "dead", 5));
            Assert.True(Game.Until(() => walker == null, 200));
            // Dying must set the WalkerDefeated flag in DataManager's save data.
            Assert.True(Finder.GetManager<DataManager>().saveData.IsFlag(Assets.WalkerDefeated));
        }

        /// <summary>Every stage enemy has started its tree when a test gets control, so this one is added afterwards.</summary>
        [Fact]
        public void TreeInTheSerializedFieldWithNoJsonAssetRunsOnceTheStageIsInItsGameState()
        {
            EnterForest1();
            var behaviour = new GameObject("enemy").AddComponent<BehaviourPlayer>();
            // The only parameter, count, starts at "0" and is typed Integer.
            behaviour.bt_paramArrays = new[] { new BT_ParamArray { paramArray = new[] { new BT_Param { label = "count", typeBase = TypeBase.Integer, value = "0" } } } };
            var tree = new BehaviourTree();
            // The tree's only node is an Add ActSetParameter on count, with path "1".
            tree.nodeRoot.AddNode(new ActSetParameter { data = { label = "count", type = TypeBase.Integer, path = "1", setType = ActSetParameter.SetType.Add } });
            // A round trip through JsonUtility gives the tree as if it had been serialized into
            // the field, with no JSON asset involved.
            behaviour.tree = JsonUtility.FromJson<BehaviourTree>(JsonUtility.ToJson(tree));

            Game.Frames(3);
            // Three frames give a count of 2, so the tree ran twice rather than on each of those
            // frames.
            Assert.Equal(2, behaviour.tree.paramsControler.GetObject<int>("count"));
        }

        [Fact]
        public void GrabberHoldsThePlayerUntilItMashesJumpOrAttack()
        {
            EnterForest1();
            var bind = Player.GetComponent<BindedAction>();
            MovePlayer(4.5f);

            Host.SetKey(KeyCode.RightArrow, true);
            // The player holds Right from x = 4.5 until the grabber binds it.
            Assert.True(Game.Until(() => bind.isBinded, 100));
            Host.SetKey(KeyCode.RightArrow, false);
            var x = Player.transform.position.x;
            // Three X presses five frames apart leave the player bound, and three C presses free
            // it. The player must still be where it was held, to 3 decimals.
            for (int i = 0; i < 3; i++) { Game.Press(KeyCode.X); Game.Frames(5); }
            Assert.True(bind.isBinded);
            for (int i = 0; i < 3; i++) { Game.Press(KeyCode.C); Game.Frames(5); }
            Assert.False(bind.isBinded);
            Assert.Equal(x, Player.transform.position.x, 3);

            // The walk is only tried once delegated clears. Thirty frames of Left must then move
            // the player more than 1 unit.
            Assert.True(Game.Until(() => !Player.GetComponent<PlayerControler>().delegated, 10));
            Hold(KeyCode.LeftArrow, 30);
            Assert.True(Player.transform.position.x < x - 1);
        }

        [Fact]
        public void GrabTakesControlFromThePlayerAndTellsItsObservers()
        {
            EnterForest1();
            var shoot = Player.GetComponent<ShootAction>();
            // Z stays held for the rest of the test, so the bow is still in Aim when the player is
            // moved into the grab.
            Host.SetKey(KeyCode.Z, true);
            Assert.True(Game.Until(() => shoot.state == ShootAction.State.Aim, 60));
            MovePlayer(5);

            var control = Player.GetComponent<DelegatableControl>();
            // Once control is delegated, shooting must end with stamina at 4 and without a bind.
            // Held Left then cannot move the player off x = 5.
            Assert.True(Game.Until(() => control.delegated, 10));
            Assert.True(Game.Until(() => !shoot.isShooting, 60));
            Assert.Equal(4, Player.GetComponent<Stamina_Status>().stamina);
            Assert.False(Player.GetComponent<BindedAction>().isBinded);
            Hold(KeyCode.LeftArrow, 10);
            Assert.Equal(5, Player.transform.position.x, 3);
        }

        [Fact]
        public void ThrowerPlacedByACognateLobsRocksThatLandOnThePlayerAfterTheirTime()
        {
            EnterForest1();
            var thrower = Enemy("thrower");
            // The thrower must be at x = 10, three decimals being compared.
            Assert.Equal(10, thrower.transform.position.x, 3);
            var hp = Player.GetComponent<HP_Status>();
            // x = 7.5 puts the player 2.5 short of the thrower.
            MovePlayer(7.5f);

            Assert.True(Game.Until(() => GameObject.Find("rock(Clone)") != null, 60));
            // Host.Frame is noted when the first rock appears. The hit must land between 0.7 s and
            // 1 s later, converted to frames by Game.FramesOf.
            var thrown = Host.Frame;
            Assert.False(thrower.GetComponent<DirectionHandler>().isRight);
            Assert.True(Game.Until(() => hp.hp < 10, 60));
            Assert.InRange(Host.Frame - thrown, Game.FramesOf(0.7f), Game.FramesOf(1));
            // The rock that hit must be parented to the player's body child.
            Assert.Equal(Player.transform.Find("body"), GameObject.Find("rock(Clone)").transform.parent);
        }

        [Fact]
        public void ThrowerQueuesNoMoreRocksOnceItHasThrownItsThree()
        {
            EnterForest1();
            var catapult = Enemy("thrower").GetComponent<Catapult>();
            var hp = Player.GetComponent<HP_Status>();
            MovePlayer(7.5f);
            // After eight seconds the list must be empty and HP must be 7, which is 10 less a
            // single hit of 3.
            Game.Frames(Game.FramesOf(8));
            Assert.Empty(catapult.bulletList);
            Assert.Equal(7, hp.hp);
        }

        [Fact]
        public void AnimationEventsReachTheirReceivers()
        {
            EnterForest1();
            var walker = Enemy("walker").GetComponent<Animator>();
            var sound = Finder.GetManager<SoundManager>().arrayArrayAudioSource[(int)SOUND_TYPE.SE];

            // Playing attack directly fires its events: the enemy attack sound, a slash object
            // under the walker, and a 1-point hit that leaves the player at 9.
            walker.Play("attack");
            Assert.True(Game.Until(() => sound.Any(h => h.source.isPlaying && h.source.clip == Assets.SeEnemyAttack), 15));
            Assert.True(Game.Until(() => walker.transform.Find("slash(Clone)") != null, 20));
            Assert.Equal(9, Player.GetComponent<HP_Status>().hp);
            // dead's event must spawn a puff under the walker within one frame.
            walker.Play("dead");
            Game.Frames(1);
            Assert.NotNull(walker.transform.Find("puff(Clone)"));

            var camera = GameObject.FindWithTag("MainCamera").GetComponent<ShakeCamera>();
            Enemy("grabber").GetComponent<Animator>().Play("hold");
            // The grabber's hold clip must shake the camera upward, and any offset above 0.01
            // counts.
            Assert.True(Game.Until(() => camera.offset.y > 0.01f, 10));
        }
    }
}
