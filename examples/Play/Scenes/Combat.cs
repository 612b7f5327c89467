using ARPG.BehaviourTree;
using UnityEngine;
using UnityEngine.StandIn;
using static Play.Build;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>A target enemy to the right of the entrance, an arrow pickup and a pit past the ground's left end.</summary>
        static partial void Forest1Combat(Transform root)
        {
            TargetEnemy(root.Find("enemy"), -2, 0);

            var supply = Obj("supply_arrow", root, x: -11, y: -0.75f);
            Add<SpriteRenderer>(supply, r => r.sprite = Assets.Blank("supply_arrow"));
            Box(supply, 0.5f, 0.5f, trigger: true);
            Add<SupplyArrow>(supply, s => s.supplyValue = 10);

            var pit = Obj("dead_line", root, x: -25, y: -8);
            Box(pit, 10, 2, trigger: true);
            Add<WeaponOwner>(pit);
            Add<DeadProcess.DeadLineGameOver>(pit);
            Add<Weapon>(pit, w => w.attackParameter = new AttackParameter { mustDie = true });
        }

        /// <summary>
        /// An enemy that stands still: its "body" takes hits, its "weapon" hurts the player on touch. Tagged Enemy, so
        /// EnemyManager wakes it: its BehaviourPlayer runs an empty tree.
        /// </summary>
        static GameObject TargetEnemy(Transform parent, float x, float y)
        {
            var enemy = Obj("target", parent, "Enemy", null, x, y);
            Add<Rigidbody2D>(enemy);
            Add<SpriteRenderer>(enemy, r => r.sprite = Assets.Blank("target"));
            Add<Animator>(enemy).Use(new AnimatorController("idle").State("idle", 1, loop: true).State("dead", 1).OnTrigger("dead", "dead"));
            Add<BehaviourPlayer>(enemy, b => b.tree = new BehaviourTree());
            Add<AttackTarget>(enemy);
            Add<DamagedAction>(enemy);
            Add<HP_Status>(enemy, h => h.maxHP = 2);
            Add<DeadAction>(enemy);
            Add<DeadAnimation>(enemy);
            Add<DiedDestroy>(enemy);
            Add<WeaponOwner>(enemy);

            var body = Obj("body", enemy.transform, layer: "EnemyBody");
            Box(body, 1, 1.4f, trigger: true);
            body.AddComponent<WeaponTarget>();
            Feet(enemy, -0.7f, Vector2.zero);
            var weapon = Obj("weapon", enemy.transform);
            Box(weapon, 1.2f, 1, trigger: true);
            Add<Weapon>(weapon, w =>
            {
                w.attackParameter = new AttackParameter { power = 3, useKnockBack = true, knockBackPower = 4, knockBackDirection = 45, hitAudioClip = Assets.SeHit, finishAudioClip = Assets.SeFinish };
                w.deadUI_Sprite = Assets.Blank("labine_dead_target");
            });
            return enemy;
        }
    }
}
