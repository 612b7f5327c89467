using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ARPG.AnimationSupport.Function;
using ARPG.BehaviourTree;
using ARPG.Common;
using UnityEngine;
using UnityEngine.StandIn;
using static Play.Build;

namespace Play
{
    /// <summary>
    /// The test stages: one per TI_*/Test_* class of the game (and TestCode_FindPlayerArray), named after it and
    /// started with Play's --scene NAME, as the editor plays a stage scene directly: its Root carries Boot, which
    /// loads Resident itself. One builder makes them all: ground with a ledge, a glide slope below it, the player,
    /// the camera; the class's component on Root (TI_TestBase), on the player, or beside it; its references filled
    /// by type from what the stage holds, with a weapon owner, an enemy or a catapult made when a field asks for one.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>
        /// What a stage differs in, where the class's code expects it: "character" puts the component on the player;
        /// "ledge", "glide", "air", "edge" (the ground's right end) say where the player starts; "deadly"/"left" the weapon owner's hit and side; "slime"
        /// puts a slime beside the player (a field named zombie gets a zombie there); "model" gives playerControler a
        /// player of its own (TI_Pause hides it and drives the other's parts); "early" starts the test once the managers
        /// are there, while the player still falls, rather than once it can be controlled.
        /// </summary>
        static readonly Dictionary<string, string> TestSettings = new Dictionary<string, string>
        {
            { "TI_JumpFall", "character ledge" },
            { "TI_JumpGlide", "character ledge" },
            { "TI_JumpGlide2", "character ledge" },
            { "TI_JumpGlide_SustainPush", "character glide" },
            { "TI_FreeFall", "air early" },
            { "TI_Fall", "edge" },
            { "TI_Weapon5", "glide" },
            { "TI_DeadSky", "air deadly early" },
            { "TI_Dead", "deadly" },
            { "TI_Weapon2", "left" },
            { "TI_Pause", "model" },
            { "TI_Slime", "slime" },
        };

        /// <summary>Registers a test stage for each test class of the game that can be placed (once, with the scene table).</summary>
        static void AddTestStages()
        {
            foreach (var type in typeof(Boot).Assembly.GetTypes())
                if ((type.Name.StartsWith("TI_") || type.Name.StartsWith("Test_") || type.Name == "TestCode_FindPlayerArray")
                    && typeof(MonoBehaviour).IsAssignableFrom(type) && !type.IsAbstract)
                    All[type.Name] = () => TestStage(type);
        }

        static void TestStage(Type type)
        {
            TestSettings.TryGetValue(type.Name, out var settings);
            bool Has(string word) { return settings != null && settings.Split(' ').Contains(word); }

            var root = Obj("Root", tag: "Root");
            root.AddComponent(typeof(SceneBehaviour).IsAssignableFrom(type) ? type : typeof(Stage));
            root.AddComponent<Boot>();
            var t = root.transform;
            Ground(t, "ground", 8, -1.5f, 20, 1);
            Add<BoxCollider2D>(Obj("glide_ground", t, layer: "GlideGround", x: -12, y: -6), b => b.size = new Vector2(20, 1));
            var start = Has("glide") ? new Vector2(-10, -5) : Has("air") ? new Vector2(0, 12) : Has("ledge") ? new Vector2(-1, 0) : Has("edge") ? new Vector2(17.5f, 0) : Vector2.zero;
            Entrance(t, "start", start.x, start.y, TypeDirection.Right, isDefault: true);
            var player = Player(t, start.x, start.y);
            var cam = MainCamera(t, start.x, start.y + 2);
            var enemies = Obj("enemy", t);
            if (Has("slime")) Holder(enemies.transform, player, start, "slime", "hold");

            var test = root.GetComponent(type) ?? (Has("character") ? player : Obj(type.Name, t, x: start.x, y: start.y)).AddComponent(type);
            if (test.gameObject != root && test.gameObject != player)
            {
                test.gameObject.SetActive(false);
                Add<TestRunner>(root, r => { r.test = test.gameObject; r.early = Has("early"); });
            }
            var parts = new Dictionary<Type, Component>();
            Component Part(Type wanted)
            {
                if (!parts.TryGetValue(wanted, out var part))
                {
                    if (wanted == typeof(Camera)) part = cam.GetComponent<Camera>();
                    else if (wanted == typeof(WeaponOwner) || wanted == typeof(Weapon)) part = WeaponOwnerOf(t, start, Has("left"), Has("deadly")).GetComponent(wanted);
                    else if (wanted == typeof(WeaponTarget)) part = player.GetComponentInChildren<WeaponTarget>();
                    else if (wanted == typeof(Catapult)) part = TestCatapult(enemies.transform, start);
                    else part = player.GetComponent(wanted);
                    parts[wanted] = part;
                }
                return part;
            }
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(test) as UnityEngine.Object != null) continue;
                if (f.FieldType == typeof(PlayerControler) && Has("model"))
                    f.SetValue(test, Player(t, start.x + 2, start.y).GetComponent<PlayerControler>());
                else if (f.FieldType == typeof(GameObject) && f.Name == "target")
                    f.SetValue(test, player);
                else if (f.FieldType == typeof(GameObject) && f.Name == "zombie")
                    f.SetValue(test, Holder(enemies.transform, player, start, "zombie", "hold_walk"));
                else if (typeof(Component).IsAssignableFrom(f.FieldType))
                    f.SetValue(test, Part(f.FieldType));
            }
        }

        /// <summary>
        /// Unity Test Tools' runner, as far as the stages need it: a test's object stays inactive until the runner
        /// starts it: once the player can be controlled (the tests look the managers up in Start and drive the player at
        /// once), or, early, once the managers are there.
        /// </summary>
        public class TestRunner : MonoBehaviour
        {
            public GameObject test;
            public bool early;

            void Update()
            {
                var sequence = Finder.GetManager<SequenceManager>();
                if (sequence == null || !early && !sequence.isStateGame) return;
                test.SetActive(true);
                enabled = false;
            }
        }

        /// <summary>A weapon owner with a weapon on itself, three units to the player's right (or left) at its height.</summary>
        static GameObject WeaponOwnerOf(Transform root, Vector2 start, bool left, bool deadly)
        {
            var owner = Obj("weapon_owner", root, x: start.x + (left ? -3 : 3), y: start.y);
            Add<SpriteRenderer>(owner, r => r.sprite = Assets.Blank("weapon_owner"));
            Add<WeaponOwner>(owner);
            Box(owner, 0.6f, 1.2f, trigger: true);
            Add<Weapon>(owner, w => w.attackParameter = new AttackParameter { power = 1, mustDie = deadly, hitAudioClip = Assets.SeHit, finishAudioClip = Assets.SeFinish });
            return owner;
        }

        /// <summary>
        /// An enemy beside the player that holds it when its "grip" touches the player's body: a slime first hits it with
        /// its "bite", which slows, then binds it; a zombie binds it at once and its bite knocks back. While it holds, its
        /// hold clip bites once a second (an animation event sends the "bite" weapon's damage) until the player mashes
        /// Jump/Attack/right free (ActInputForBind) and is let go. It has a "search_area" around its body.
        /// </summary>
        static GameObject Holder(Transform parent, GameObject player, Vector2 start, string name, string hold)
        {
            var grab = new Node[] {
                new Conditional_Collision { data = { ownCollisionLabel = "grip", targetCollisionLabel = "playerBody" } },
                new ActDirectWeapon { data = { weaponLabel = "bite", targetLabel = "player" } },
                new ActBind { data = { label = "player", isBind = true } },
                Animate(hold),
                new ActInputForBind { data = { threshold = 8, decrease = 1 } },
                new ActBind { data = { label = "player" } },
                Animate("stand"),
                new ActTimer { data = { time = 1 } } };
            var states = new AnimatorController("stand").State("stand", 1, loop: true).State(hold, 1, loop: true).Event(hold, 0.5f, "DamageSender_Send", "bite");
            var grip = Obj("grip");
            var bite = Obj("bite");
            bool slime = name == "slime";
            var enemy = Enemy(parent, name, start.x + 0.8f, start.y, states, Of(new Sequence(), slime ? grab : grab.Where(n => !(n is ActDirectWeapon)).ToArray()), "EnemyBody",
                Param("player", player), Param("playerBody", player.transform.Find("body").gameObject), Param("grip", grip), Param("bite", bite));
            grip.transform.SetParent(enemy.transform, false);
            Box(grip, 1.2f, 1, trigger: true);
            bite.transform.SetParent(enemy.transform, false);
            Add<Weapon>(bite, w =>
            {
                w.attackParameter = new AttackParameter { power = 2, useKnockBack = !slime, knockBackPower = 2, knockBackDirection = 45, hitAudioClip = Assets.SeHit, finishAudioClip = Assets.SeFinish };
                if (slime) w.additiveStatusArray = new AdditiveStatus[] { Host.Prefab(Add<Slow_Status>(Obj("slow"), s => { s.statusName = "slow"; s.slowScaleMove = 0.5f; s.time = 3; })) };
            });
            Box(Obj("search_area", enemy.transform), 3, 2, trigger: true);
            Add<WeaponOwner>(enemy);
            Add<DamageSender>(enemy);
            return enemy;
        }

        /// <summary>A catapult six units right of the player that lobs rocks (its bullet) over about a second.</summary>
        static Catapult TestCatapult(Transform parent, Vector2 start)
        {
            var rock = Obj("rock");
            Add<Rigidbody2D>(rock);
            Box(rock, 0.3f, 0.3f, trigger: true);
            Add<Animator>(rock).Use(ArrowStates);
            Add<Weapon>(rock, w => w.attackParameter = new AttackParameter { power = 1, hitAudioClip = Assets.SeHit, finishAudioClip = Assets.SeFinish });
            Add<Arrow>(rock, a => { a.isEnemy = true; a.rotateType = Arrow.RotateType.OnlyHit; });
            var catapult = Obj("catapult", parent, x: start.x + 6, y: start.y);
            Add<SpriteRenderer>(catapult, r => r.sprite = Assets.Blank("catapult"));
            Add<DirectionHandler>(catapult);
            Add<WeaponOwner>(catapult);
            return Add<Catapult>(catapult, c => { c.bullet = Host.Prefab(rock); c.time = 1; });
        }
    }
}
