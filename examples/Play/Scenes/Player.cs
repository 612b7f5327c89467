/*
 * Builds the player and the weapons it carries. PlayerStates and the three static controllers
 * declare animator states and transitions as fluent chains. HammerPrefab, BowPrefab and
 * ArrowPrefab put those controllers on new objects and turn them into prefabs with Host.Prefab.
 * Player adds the components, hands the prefabs to HammerAction and ShootAction, and builds
 * children for the "body" trigger, the feet and a scaled "inpassible" object. Each Player call
 * builds a fresh player controller and fresh prefabs, while the weapon controllers are shared
 * static fields.
 */
using ARPG.AnimationSupport;
using UnityEngine;
using UnityEngine.StandIn;
using static Play.Build;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// The player's body states; walk, jump and sit follow the bools its animation scripts set, rising and falling
        /// follow "up" (SpeedProperty) and landing follows "isFoothold" (GroundProperty).
        /// </summary>
        static AnimatorController PlayerStates()
        {
            // The transitions below name the target state first and the state they leave last.
            // Only fall_start and labiane_attack1 move on by themselves through next; states such
            // as jump_up_start are left through the transitions that follow.
            var c = new AnimatorController("stand")
                .State("stand", 1, loop: true).State("walk", 0.8f, loop: true).State("sit", 1, loop: true)
                .State("jump_up_start", 0.3f).State("fall_start", 0.2f, next: "fall_loop").State("fall_loop", 0.5f, loop: true)
                .State("labiane_attack1", 0.4f, next: "stand").State("labiane_jump_attack", 0.4f)
                .State("shoot", 0.2f, loop: true).State("shoot_release", 0.3f)
                .State("damaged", 0.5f, loop: true).State("dead", 1.5f);
            // A jump can begin from any grounded state, with one transition added per source.
            foreach (var from in new[] { "stand", "walk", "sit" })
                c.OnBool("jump", true, "jump_up_start", from);
            // Rising ends when "up" drops below zero and the fall begins; letting go of jump while
            // still in jump_up_start returns straight to stand.
            c.OnFloat("up", '<', 0, "fall_start", "jump_up_start").OnBool("jump", false, "stand", "jump_up_start");
            // Walking off an edge needs both a lost foothold and a negative "up". A frame without
            // a foothold while still moving upward stays in stand or walk.
            foreach (var from in new[] { "stand", "walk" })
                c.OnBool("isFoothold", false, "fall_start", from).And("up", '<', 0);
            foreach (var from in new[] { "fall_start", "fall_loop" })
                c.OnBool("isFoothold", true, "stand", from);
            // Damage interrupts every state except damaged and dead, so no transition leads from
            // dead into damaged.
            foreach (var from in new[] { "stand", "walk", "sit", "jump_up_start", "fall_start", "fall_loop", "labiane_attack1", "labiane_jump_attack", "shoot", "shoot_release" })
                c.OnBool("damaged", true, "damaged", from);
            // Sitting is entered from stand or walk, and a jump attack becomes labiane_attack1 on
            // landing. Leaving damaged goes to fall_start when there is also no foothold,
            // otherwise to stand.
            return c.OnBool("move", true, "walk", "stand").OnBool("move", false, "stand", "walk")
                .OnBool("sit", true, "sit", "stand").OnBool("sit", true, "sit", "walk").OnBool("sit", false, "stand", "sit")
                .OnBool("isFoothold", true, "labiane_attack1", "labiane_jump_attack")
                .OnTrigger("shoot", "shoot").OnTrigger("shoot_release", "shoot_release").OnTrigger("default", "stand")
                .OnBool("damaged", false, "fall_start", "damaged").And("isFoothold", false)
                .OnBool("damaged", false, "stand", "damaged").OnTrigger("dead", "dead");
        }

        /// <summary>The hammer hits only while it swings: its collider is enabled by the swing clips.</summary>
        static readonly AnimatorController HammerStates = new AnimatorController("idle")
            .State("idle", 1, loop: true).State("marrylborn_stand", 0.4f, next: "idle").State("marrylborn_sky", 0.4f, next: "idle")
            .Enabled("marrylborn_stand", "BoxCollider2D").Enabled("marrylborn_sky", "BoxCollider2D")
            .OnTrigger("idle", "idle");

        /// <summary>
        /// The bow draws through setup into aim, which loops until the shot trigger; shot then
        /// returns to idle.
        /// </summary>
        static readonly AnimatorController BowStates = new AnimatorController("idle")
            .State("idle", 1, loop: true).State("setup", 0.2f, next: "aim").State("aim", 1, loop: true).State("shot", 0.2f, next: "idle")
            .OnTrigger("setup", "setup").OnTrigger("shot", "shot").OnTrigger("idle", "idle");

        /// <summary>
        /// The arrow loops fly until "hit"; hit has neither loop nor next.
        /// </summary>
        static readonly AnimatorController ArrowStates = new AnimatorController("fly")
            .State("fly", 1, loop: true).State("hit", 0.5f).OnTrigger("hit", "hit");

        /// <summary>The hammer the player swings (a prefab: HammerAction makes its own copy).</summary>
        static GameObject HammerPrefab()
        {
            var hammer = Obj("hammer", layer: "Default");
            Add<SpriteRenderer>(hammer);
            Add<Animator>(hammer).Use(HammerStates);
            // The box starts disabled. Per HammerStates, only marrylborn_stand and marrylborn_sky
            // enable it, so the hammer hits only mid-swing. offsetX 0.7 makes the 1.2-wide box
            // span about 0.1 to 1.3 along x.
            Box(hammer, 1.2f, 1.2f, trigger: true, offsetX: 0.7f).enabled = false;
            Add<Weapon>(hammer, w => w.attackParameter = new AttackParameter { power = 1, useKnockBack = true, knockBackPower = 3, knockBackDirection = 45, hitAudioClip = Assets.SeHit, finishAudioClip = Assets.SeFinish });
            return Host.Prefab(hammer);
        }

        /// <summary>The bow: its sprite names the anchor the arrow flies toward from "center".</summary>
        static GameObject BowPrefab()
        {
            var bow = Obj("bow");
            Add<SpriteRenderer>(bow, r => r.sprite = Assets.Blank("anchor_front"));
            Add<Animator>(bow).Use(BowStates);
            // center and anchor_front lie at the same height, 1 unit apart (x 0.3 and 1.3), so the
            // line between them runs along the bow's local x axis.
            Obj("center", bow.transform, x: 0.3f, y: 0.2f);
            Obj("anchor_front", bow.transform, x: 1.3f, y: 0.2f);
            return Host.Prefab(bow);
        }

        static Arrow ArrowPrefab()
        {
            var arrow = Obj("arrow");
            // A gravity scale of 0.2, against the player's 1, lets the arrow drop slowly over its
            // flight.
            Add<Rigidbody2D>(arrow, b => b.gravityScale = 0.2f);
            Box(arrow, 0.6f, 0.1f, trigger: true);
            Add<Animator>(arrow).Use(ArrowStates);
            Add<Weapon>(arrow, w => w.attackParameter = new AttackParameter { power = 1, hitAudioClip = Assets.SeHit, finishAudioClip = Assets.SeFinish });
            // Returns the Arrow component, not the object, since ShootAction.arrow is assigned
            // this value.
            return Host.Prefab(Add<Arrow>(arrow));
        }

        /// <summary>A character's feet: a solid box on layer GroundPoint with a GroundPoint casting down from the given points.</summary>
        static void Feet(GameObject character, float y, params Vector2[] points)
        {
            // Player passes y -0.7, which is half the body box's 1.4 height below the origin.
            var feet = Obj("ground_point", character.transform, layer: "GroundPoint", y: y);
            Box(feet, 0.4f, 0.1f);
            Add<GroundPoint>(feet, g => { g.arrayCheckPosition = points; g.lineSize = 0.2f; });
        }

        /// <summary>The player with its full set of components, a "body" trigger, feet with a GroundPoint, and a blocking box.</summary>
        static GameObject Player(Transform parent, float x, float y)
        {
            var player = Obj("Player", parent, "Player", null, x, y);
            Add<Rigidbody2D>(player, b => b.gravityScale = 1);
            // PlayerStates() builds a new controller per call, so a second player, such as the one
            // the "model" test stage makes, gets its own.
            Add<Animator>(player).Use(PlayerStates());
            Add<SpriteRenderer>(player);
            Add<HammerAction>(player, h => { h.hammerObject = HammerPrefab(); h.swingAudioClip = Assets.SeSwing; h.arrayVoice = Assets.VoiceAttack; });
            Add<ShootAction>(player, s => { s.bowObject = BowPrefab(); s.arrow = ArrowPrefab(); s.arrowSpeed = 12; s.audioClipInit = Assets.SeBowInit; s.audioClipRelease = Assets.SeBowRelease; });
            Add<PlayerControler>(player, c => { c.moveSpeed = 3; c.jumpSpeedInit = 5; c.jumpSpeedSustain = 8; c.thresholdKeySit = 0.7f; });
            Add<MoveAction>(player, m => m.skyRate = 0.8f);
            Add<HammerRestriction>(player);
            Add<DirectionHandler>(player);
            Add<AttackTarget>(player);
            Add<DamagedAction>(player, d => { d.actionTime = 0.5f; d.arrayDamageVoice = Assets.VoiceDamage; });
            Add<DamagedAnimation>(player);
            Add<DeadAction>(player, d => d.deadVoice = Assets.VoiceDead);
            Add<HP_Status>(player, h => h.maxHP = 10);
            Add<Stamina_Status>(player, s => s.defaultStamina = 5);
            Add<BindedAction>(player);
            Add<KnockBackAction>(player);
            Add<WeaponOwner>(player);
            Add<MoveAnimation>(player);
            Add<JumpAnimation>(player);
            Add<SitAnimation>(player);
            Add<PinchAnimation>(player);
            Add<SpeedProperty>(player);
            Add<GroundProperty>(player);

            // Weapons hit this PlayerBody trigger, not the root. The test stages find it by the
            // name body and through its WeaponTarget.
            var body = Obj("body", player.transform, layer: "PlayerBody");
            Box(body, 0.6f, 1.4f, trigger: true);
            body.AddComponent<WeaponTarget>();
            // Three check points at x -0.15, 0 and 0.15 lie inside the 0.4-wide feet box, whose
            // edges are at ±0.2.
            Feet(player, -0.7f, new Vector2(-0.15f, 0), new Vector2(0, 0), new Vector2(0.15f, 0));
            var inpassible = Obj("inpassible", player.transform);
            // The scale of 60 by 140 is exactly 100 times the body box's 0.6 by 1.4.
            inpassible.transform.localScale = new Vector3(60, 140, 1);
            inpassible.AddComponent<MoveInpassible>();
            return player;
        }
    }
}
