using ARPG.AnimationSupport.Function;
using ARPG.BehaviourTree;
using Conditional.Status;
using UnityEngine;
using UnityEngine.StandIn;
using static Play.Build;

namespace Play
{
    /// <summary>
    /// The behaviour-tree enemies of Forest1: a walker that comes to the player and hits it, a grabber that holds it
    /// until it mashes Jump/Attack, and a catapult thrower placed by a Cognate. Their trees are built with the game's
    /// BehaviourTree and shipped to BehaviourPlayer as the JSON text JsonUtility.ToJson makes of them.
    /// </summary>
    public static partial class Scenes
    {
        static partial void Forest1Enemies(Transform root)
        {
            var enemies = root.Find("enemy");
            var player = root.Find("Player").gameObject;
            Walker(enemies, player, 1.5f);
            Grabber(enemies, player, 6);
            Thrower(enemies, player, 10);
        }

        /// <summary>Adds the children in run order: composites sort them by their editor x.</summary>
        static T Of<T>(T parent, params Node[] children) where T : Node
        {
            for (int i = 0; i < children.Length; i++)
            {
                children[i].dataGUI.rect = new Rect(i, 0, 200, 100);
                parent.AddNode(children[i]);
            }
            return parent;
        }

        static TextAsset Tree(Node top)
        {
            var tree = new BehaviourTree();
            tree.nodeRoot.AddNode(top);
            return new TextAsset(JsonUtility.ToJson(tree));
        }

        static BT_Param Param(string label, Object obj)
        {
            return new BT_Param { label = label, typeBase = TypeBase.Object, obj = obj };
        }

        static BT_Param Param(string label, float value)
        {
            return new BT_Param { label = label, typeBase = TypeBase.Float, value = value.ToString() };
        }

        static Conditional_Distance PlayerWithin(string distanceLabel)
        {
            return new Conditional_Distance { data = { labelA = "self", labelB = "player", distanceLabel = distanceLabel, valueType = Conditional_Distance.ValueType.EqLess } };
        }

        static ActDirection FacePlayer()
        {
            return new ActDirection { data = { typeActDirection = ActDirection.TypeActDirection.Label, labelTarget = "self", labelObjectTo = "player", typeHow = ActDirection.TypeHow.Relative } };
        }

        static ActAnimation Animate(string state, string resume = null)
        {
            return new ActAnimation { data = { label = "self", typeAnim = ActAnimation.TypeAnim.Name, nameAnimation = state, isMoveStop = true, isWaitEndAnimation = resume != null, nameResume = resume } };
        }

        static ActDelegate Delegate(bool on)
        {
            return new ActDelegate { data = { label = "player", on = on } };
        }

        /// <summary>An enemy with its tree and parameters ("self" is the enemy), an animator and a "body" trigger that EnemyManager wakes.</summary>
        static GameObject Enemy(Transform parent, string name, float x, float y, AnimatorController states, Node tree, string bodyLayer, params BT_Param[] parameters)
        {
            var enemy = Obj(name, parent, "Enemy", null, x, y);
            Add<Animator>(enemy).Use(states);
            Add<SpriteRenderer>(enemy, r => r.sprite = Assets.Blank(name));
            var all = new BT_Param[parameters.Length + 1];
            all[0] = Param("self", enemy);
            parameters.CopyTo(all, 1);
            Add<BehaviourPlayer>(enemy, p => { p.jsonFile = Tree(tree); p.bt_paramArrays = new[] { new BT_ParamArray { paramArray = all } }; });
            Box(Obj("body", enemy.transform, layer: bodyLayer), 0.8f, 1.2f, trigger: true);
            return enemy;
        }

        /// <summary>
        /// Walks to the player when it comes near, faces it and attacks (the clip's events play a sound, send the
        /// "claw" weapon's damage and spawn a slash), reacts when hit, and when it dies sets its save flag while
        /// DeadAnimation plays "dead" (whose event spawns a puff) and DiedDestroy removes it.
        /// </summary>
        static void Walker(Transform parent, GameObject player, float x)
        {
            var tree = Of(new Selector_From1(),
                Of(new Sequence(),
                    new Conditional_Status { data = { label = "self", checkType = CheckType.IsDead } },
                    new ActSetSaveFlag { data = { guid = Assets.WalkerDefeated.guid } },
                    new Conditional_Status { data = { label = "self", checkType = CheckType.IsDeadAnimation } }),
                new ActDamaged { data = { animationName = "damaged" } },
                Of(new Sequence(), PlayerWithin("near"), FacePlayer(), Animate("attack"), new ActTimer { data = { time = 1.2f } }),
                Of(new Sequence(), PlayerWithin("notice"), FacePlayer(), new ActMove { data = { axis = 1.5f } }),
                new ActMove { data = { axis = 0, useAbsoluteDirection = true } });

            var puff = Obj("puff");
            Add<ParticleSystem>(puff, p => p.duration = 0.5f);
            var slash = Obj("slash");
            Add<ParticleSystem>(slash, p => p.duration = 0.2f);
            var states = new AnimatorController("stand")
                .State("stand", 1, loop: true).State("walk", 0.8f, loop: true).State("attack", 0.6f, next: "stand")
                .State("damaged", 0.4f, next: "stand").State("dead", 1.5f)
                .Event("attack", 0.2f, "AnimPlaySound_Play", "SE", Assets.SeEnemyAttack)
                .Event("attack", 0.5f, "DamageSender_Send", "claw").Event("attack", 0.5f, "AnimationInstantiateWeapon_Exec", "slash")
                .Event("dead", 0, "Func_Instantiate", Host.Prefab(puff))
                .OnBool("move", true, "walk", "stand").OnBool("move", false, "stand", "walk").OnTrigger("dead", "dead");

            var walker = Enemy(parent, "walker", x, 0, states, tree, "EnemyBody", Param("player", player), Param("near", 1.2f), Param("notice", 2.5f));
            Add<Rigidbody2D>(walker);
            Add<MoveAction>(walker);
            Add<MoveAnimation>(walker);
            Add<DirectionHandler>(walker);
            Add<AttackTarget>(walker);
            Add<DamagedAction>(walker, d => d.actionTime = 0.5f);
            Add<HP_Status>(walker, h => h.maxHP = 3);
            Add<DeadAction>(walker);
            Add<DeadAnimation>(walker);
            Add<DiedDestroy>(walker);
            Add<WeaponOwner>(walker);
            Add<AnimPlaySound>(walker);
            Add<DamageSender>(walker);
            Add<InstantiateFunc>(walker, f => f.positionObject = walker);
            Add<AnimationInstantiateWeapon>(walker);
            walker.transform.Find("body").gameObject.AddComponent<WeaponTarget>();

            Feet(walker, -0.6f, Vector2.zero);
            Add<Weapon>(Obj("claw", walker.transform, x: 0.6f), w => w.attackParameter = new AttackParameter { power = 1, hitAudioClip = Assets.SeHit, finishAudioClip = Assets.SeFinish });
            Add<WeaponEffectPosition>(Obj("slash", walker.transform, x: 0.7f), p => p.effect = Host.Prefab(slash));
        }

        /// <summary>
        /// A trap the player walks into: when its "grip" touches the player's body it takes the player's control
        /// (ActDelegate), grabs (the hold clip shakes the camera), binds the player until it mashes Jump/Attack
        /// (ActInputForBind), lets go, gives control back and waits before it can grab again.
        /// </summary>
        static void Grabber(Transform parent, GameObject player, float x)
        {
            var tree = Of(new Sequence(),
                new Conditional_Collision { data = { ownCollisionLabel = "grip", targetCollisionLabel = "playerBody" } },
                Delegate(true),
                Animate("grab", "hold"),
                new ActBind { data = { label = "player", isBind = true } },
                new ActInputForBind { data = { threshold = 4, decrease = 1 } },
                new ActBind { data = { label = "player" } },
                Delegate(false),
                Animate("release"),
                new ActTimer { data = { time = 1.5f } });

            var states = new AnimatorController("idle")
                .State("idle", 1, loop: true).State("grab", 0.4f).State("hold", 1, loop: true).State("release", 0.4f, next: "idle")
                .Event("hold", 0, "CameraShaker_ShakeNoLimit", "hold").Event("release", 0, "CameraShaker_ShakeNoLimit", "still");
            var grip = Obj("grip");
            var grabber = Enemy(parent, "grabber", x, -0.4f, states, tree, "Default", Param("player", player), Param("playerBody", player.transform.Find("body").gameObject), Param("grip", grip));
            grip.transform.SetParent(grabber.transform, false);
            Box(grip, 1.6f, 1, trigger: true);
            Add<CameraShaker>(grabber, s => s.dataArray = new[] { new CameraShaker.Data { label = "hold", magnitude = 5 }, new CameraShaker.Data { label = "still", magnitude = 0 } });
        }

        /// <summary>
        /// The catapult thrower, a prefab the scene's Cognate copies in place and gives its target: when the player
        /// is in range it faces it, queues a rock (ActCatapult; a limit ahead of it allows three) and plays "throw", whose event fires
        /// the queue so the rock lands where the player stood after "throwTime" seconds.
        /// </summary>
        static void Thrower(Transform parent, GameObject player, float x)
        {
            var tree = Of(new Sequence(),
                PlayerWithin("range"),
                FacePlayer(),
                Of(new Decorator_Limit { data = { count = 4, typeLimitEnd = Decorator_Limit.TypeLimitEnd.Success, typeLimitExection = Decorator_Limit.TypeLimitExection.Failure } },
                    new Conditional_SimpleReturn { data = { typeStatus = TypeStatus.Success } }),
                new ActCatapult { data = { bulletLabel = "rock", targetLabel = "player", parameterLabel = "throwTime" } },
                Animate("throw"),
                new ActTimer { data = { time = 2 } });

            var rock = Obj("rock", layer: "Default");
            Add<Rigidbody2D>(rock);
            Box(rock, 0.3f, 0.3f, trigger: true);
            Add<Animator>(rock).Use(ArrowStates);
            Add<Weapon>(rock, w => w.attackParameter = new AttackParameter { power = 1, hitAudioClip = Assets.SeHit, finishAudioClip = Assets.SeFinish });
            Add<Arrow>(rock, a => { a.isEnemy = true; a.rotateType = Arrow.RotateType.OnlyHit; });
            var states = new AnimatorController("idle")
                .State("idle", 1, loop: true).State("throw", 0.8f, next: "idle")
                .Event("throw", 0.5f, "AnimPlaySound_Play", "SE", Assets.SeThrow).Event("throw", 0.5f, "Catapult_Fire");

            var thrower = Enemy(null, "thrower", 0, 0, states, tree, "EnemyBody", Param("rock", Host.Prefab(rock)), Param("range", 3.5f), Param("throwTime", 1));
            Add<Rigidbody2D>(thrower, b => b.isKinematic = true);
            Add<DirectionHandler>(thrower);
            Add<WeaponOwner>(thrower);
            Add<Catapult>(thrower);
            Add<AnimPlaySound>(thrower);

            var cognate = Obj("thrower", parent, x: x, y: -0.4f);
            Add<SpriteRenderer>(cognate, r => r.sprite = Assets.Blank("thrower"));
            Add<Cognate>(cognate, c => { c.behaviourPlayer = Host.Prefab(thrower).GetComponent<BehaviourPlayer>(); c.paramArray = new[] { Param("player", player) }; });
        }
    }
}
