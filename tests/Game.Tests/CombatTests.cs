/*
 * Drives the running game through key presses and frame steps to check combat: hammer swings, bow
 * shots and arrows, the stamina pickup, damage from the enemy's weapon, death and restart, stage
 * music, the HUD, and DamageManager.CalcDamage called directly. Each test starts from EnterForest1
 * and reads state back from components on Player, on the enemy/target object and on managers found
 * through Finder. Small helpers find the target, read an Animator's current state, scan a sound
 * pool for a clip playing at a given volume, walk with a held key until a condition holds, and
 * wait for an arrow under a root. Several tests rely on Forest1's layout, with the target to the
 * right and the pickup and the pit to the left.
 */
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    /// <summary>Jobs 6-10, 18, 19: hammer, bow, arrow pickup, damage, death and restart, sound, HUD; and the damage rules.</summary>
    public class CombatTests : PlayTest
    {
        /// <summary>
        /// The target is looked up again on each read through Player's parent. Find returns null
        /// for a missing child, and the null-conditional then yields null instead of throwing.
        /// </summary>
        static GameObject Target { get { return Player.transform.parent.Find("enemy/target")?.gameObject; } }

        /// <summary>
        /// Expects an Animator on the same GameObject as c. Without one, GetComponent returns null
        /// and the call fails.
        /// </summary>
        static string State(Component c) { return c.GetComponent<Animator>().CurrentState(); }

        /// <summary>
        /// Indexes SoundManager's per-type array of handlers by the enum's integer value.
        /// SOUND_TYPE values must therefore line up with that array's order.
        /// </summary>
        static SoundManager.AudioSourceHandler[] Pool(SOUND_TYPE type) { return Finder.GetManager<SoundManager>().arrayArrayAudioSource[(int)type]; }

        static bool Playing(SOUND_TYPE type, AudioClip clip, float volume)
        {
            // True when any handler in the pool is playing exactly that clip at exactly that
            // volume. Volume is compared with ==, so a source that is still fading toward the
            // value does not count.
            return Pool(type).Any(h => h.source.isPlaying && h.source.clip == clip && h.source.volume == volume);
        }

        static void WalkUntil(KeyCode key, System.Func<bool> condition)
        {
            // Holds the key only as long as the condition needs, with 1500 as Game.Until's limit.
            // The key is then released so that later presses start from released input.
            Host.SetKey(key, true);
            Assert.True(Game.Until(condition, 1500));
            Host.SetKey(key, false);
        }

        static Arrow NextArrow(Transform root)
        {
            // Waits for an Arrow anywhere under root and returns the first one
            // GetComponentInChildren finds. If several arrows exist, the result is whichever of
            // them is found first.
            Assert.True(Game.Until(() => root.GetComponentInChildren<Arrow>() != null, 10));
            return root.GetComponentInChildren<Arrow>();
        }

        [Fact]
        public void HammerSwingsOnTheGroundAndInTheAirAndKillsTheTarget()
        {
            EnterForest1();
            var hammer = Player.GetComponent<HammerAction>();
            var target = Target;
            // Walking stops once the gap to the target is under 1.6, which lets the swing that
            // follows reach it.
            WalkUntil(KeyCode.RightArrow, () => target.transform.position.x - Player.transform.position.x < 1.6f);

            Game.Press(KeyCode.X);
            Game.Frames(1);
            // A ground swing shows on two animators, the player's and the hammer's own. The swing
            // sound must play at exactly 0.8.
            Assert.Equal("labiane_attack1", State(Player.transform));
            Assert.Equal("marrylborn_stand", State(hammer.hammerAnimator));
            Assert.True(Playing(SOUND_TYPE.SE, Assets.SeSwing, 0.8f));
            Assert.True(Game.Until(() => !hammer.isAttacking, 60));
            // One ground hit leaves the target at 1 HP, so the air attack that follows must kill
            // it.
            Assert.Equal(1, target.GetComponent<HP_Status>().hp);

            // C and then X five frames later makes the swing happen in the air, which selects the
            // jump-attack states instead of the ground ones.
            Game.Press(KeyCode.C);
            Game.Frames(5);
            Game.Press(KeyCode.X);
            Game.Frames(1);
            Assert.Equal("labiane_jump_attack", State(Player.transform));
            Assert.Equal("marrylborn_sky", State(hammer.hammerAnimator));
            Assert.True(Game.Until(() => State(target.transform) == "dead", 30));
            // target is the captured reference. Unity's overloaded equality makes it compare equal
            // to null once the object is destroyed, and that is how its removal is detected.
            Assert.True(Game.Until(() => target == null, 100));
        }

        [Fact]
        public void ShootSpendsAStaminaOnAnArrowThatSticksAndGoesAway_NoStaminaNoShot()
        {
            // An arrow already there while a stage played directly waits for Resident runs without errors.
            Game.Start(null, "TI_Hammer4");
            Object.Instantiate(Player.GetComponent<ShootAction>().arrow);
            Assert.True(Game.Until(() => Loaded("Resident"), 100));
            // Only entries logged as LogType.Exception fail this check; other log types are
            // allowed.
            Assert.DoesNotContain(Host.Log, e => e.Key == LogType.Exception);

            EnterForest1();
            var stamina = Player.GetComponent<Stamina_Status>();
            var shoot = Player.GetComponent<ShootAction>();
            var center = shoot.bowAnimator.transform.Find("center").position;
            var root = Player.transform.parent;
            // Holding Z for 20 frames fires one shot, and stamina must read 4 afterwards.
            Hold(KeyCode.Z, 20);
            var arrow = NextArrow(root);
            Assert.Equal(4, stamina.stamina);
            // The arrow must appear within 0.3 of the bow's center child and fly right at exactly
            // 12.
            Assert.True(Vector2.Distance(arrow.transform.position, center) < 0.3f);
            Assert.Equal(Vector2.right * 12, arrow.rigidBody2d.velocity);
            // Sticking is detected when the arrow is reparented under a child named body.
            Assert.True(Game.Until(() => arrow.transform.parent.name == "body", 100));
            Assert.Equal(1, Target.GetComponent<HP_Status>().hp);
            // Stuck, it hurts no more when touched again, and stays until its hit clip (0.5 s) has played.
            Game.Frames(1);
            // Goes straight to DamageManager with the WeaponTarget on the body the arrow is stuck
            // to, without waiting for a physics contact.
            Finder.GetManager<DamageManager>().ApplyDamage(arrow.transform.parent.GetComponent<WeaponTarget>(), arrow.thisCollider);
            Assert.Equal(1, Target.GetComponent<HP_Status>().hp);
            // After 0.4 s, inside the 0.5 s hit clip, the arrow must still exist, and it must be
            // gone soon after.
            Game.Frames(Game.FramesOf(0.4f));
            Assert.True(arrow != null);
            Assert.True(Game.Until(() => arrow == null, 100));

            // One that leaves the screen area goes away too.
            Hold(KeyCode.LeftArrow, 2);
            Hold(KeyCode.Z, 20);
            arrow = NextArrow(root);
            Assert.True(Game.Until(() => arrow == null, 100));

            // With stamina forced to 0, the same 20-frame hold must leave ShootAction in Idle and
            // create no arrow.
            stamina.stamina = 0;
            Hold(KeyCode.Z, 20);
            Game.Frames(5);
            Assert.Equal(ShootAction.State.Idle, shoot.state);
            Assert.Null(root.GetComponentInChildren<Arrow>());
        }

        [Fact]
        public void ThePickupAddsStaminaUpTo99AndGoesAway()
        {
            EnterForest1();
            var stamina = Player.GetComponent<Stamina_Status>();
            // Stamina starts at 95, four below the 99 that the test name gives as the cap.
            stamina.stamina = 95;
            var pickup = Player.transform.parent.Find("supply_arrow").gameObject;

            // The captured pickup compares equal to null once it is destroyed, so the walk ends on
            // that frame.
            WalkUntil(KeyCode.LeftArrow, () => pickup == null);
            Assert.Equal(99, stamina.stamina);
        }

        [Fact]
        public void TheTargetsWeaponHurtsStunsAndKnocksBackThePlayerAndShakesTheCamera()
        {
            EnterForest1();
            var hp = Player.GetComponent<HP_Status>();
            // The walk ends on the first frame HP drops below 10, which is the first contact with
            // the target's weapon. Two more frames let the reactions take effect.
            WalkUntil(KeyCode.RightArrow, () => hp.hp < 10);
            Game.Frames(2);

            // One hit takes HP from 10 to 7, the same 3 that CalcDamageRules expects from the
            // claw.
            Assert.Equal(7, hp.hp);
            Assert.True(Player.GetComponent<DamagedAction>().isDamaged);
            Assert.Equal("damaged", State(Player.transform));
            Assert.True(Player.GetComponent<KnockBackAction>().isKnockBack);
            // A negative x velocity means the knockback pushes left, away from the target on the
            // right.
            Assert.True(Player.GetComponent<Rigidbody2D>().velocity.x < 0);
            // Any non-zero offset on the main camera's ShakeCamera counts as a shake.
            Assert.NotEqual(Vector2.zero, GameObject.FindWithTag("MainCamera").GetComponent<ShakeCamera>().offset);
            Assert.True(Playing(SOUND_TYPE.SE, Assets.SeHit, 1));
            // Any one clip from Assets.VoiceDamage is accepted, provided it plays at volume 1.
            Assert.Contains(Assets.VoiceDamage, v => Playing(SOUND_TYPE.VOICE, v, 1));
            Assert.True(Game.Until(() => State(Player.transform) == "stand", 100));
        }

        [Fact]
        public void DeathShowsTheDeadUiAndGameOverThenAnyKeyRestartsForest1WithFullHp()
        {
            EnterForest1();
            var ui = Finder.GetManager<UIManager>();
            var hp = Player.GetComponent<HP_Status>();

            // The player keeps walking into the weapon until HP reaches 0. At 3 per hit and with
            // HP stopping at 0, four hits are needed: 10, 7, 4, 1, 0.
            WalkUntil(KeyCode.RightArrow, () => hp.hp == 0);
            Assert.True(Game.Until(() => State(Player.transform) == "dead", 10));
            Assert.True(Game.Until(() => ui.isUiDead, 200));
            Game.Frames(1);
            // One frame after isUiDead, the dead image must be enabled and must show the target's
            // sprite.
            Assert.True(ui.uiLabine.deadImage.enabled);
            Assert.Equal("labine_dead_target", ui.uiLabine.deadImage.sprite.name);
            // Game over is awaited twice, first for it to start and then for it to finish, before
            // any key may restart.
            Assert.True(Game.Until(() => ui.IsRunningGameOver(), 100));
            Assert.Equal("Start", State(ui.uiGameOver));
            Assert.True(Game.Until(() => !ui.IsRunningGameOver(), 200));

            Game.Frames(30);
            // After 30 idle frames the player object is still the same one, so the restart waits
            // for a key press.
            Assert.Same(hp.gameObject, Player);
            Game.Press(KeyCode.X);
            Game.Frames(1);
            // X starts UI_Transition's out state. The restart counts as done when Player refers to
            // a new object and the sequence is back in its game state.
            Assert.Equal("out", State(GameObject.Find("UI_Transition").transform));
            Assert.True(Game.Until(() => Player != hp.gameObject && Sequence.isStateGame, 500));
            Assert.Equal(10, Player.GetComponent<HP_Status>().hp);
            // The new player starts with 10 HP at x = -8, with a precision of 2 decimals.
            Assert.Equal(-8, Player.transform.position.x, 2);

            // A weapon that names a dead animation has the portrait play it.
            Target.GetComponentInChildren<Weapon>().deadUI_AnimationName = "dead_target";
            // The same walk to death is repeated, now with the weapon's dead animation name set,
            // so the portrait's main animator must show that state.
            WalkUntil(KeyCode.RightArrow, () => ui.isUiDead);
            Game.Frames(1);
            Assert.Equal("dead_target", State(ui.uiLabine.mainAnimator));
        }

        [Fact]
        public void AFallIntoThePitEndsTheGameAndFadesTheMusic()
        {
            EnterForest1();
            var player = Player;
            var ui = Finder.GetManager<UIManager>();

            // The walk left ends in the pit rather than by damage, and it sets PlayerManager's
            // game-over flag.
            WalkUntil(KeyCode.LeftArrow, () => Finder.GetManager<PlayerManager>().isGameOver);
            Assert.True(player.GetComponent<DeadAction>().isDied);
            // The forest music stops matching at 0.6 within 5 frames, since a fading volume no
            // longer equals 0.6. Later, no BGM handler is in use at all.
            Assert.True(Game.Until(() => !Playing(SOUND_TYPE.BGM, Assets.BgmForest, 0.6f), 5));
            Assert.True(Game.Until(() => !Pool(SOUND_TYPE.BGM).Any(h => h.isUsing), 200));

            Assert.True(Game.Until(() => ui.IsRunningGameOver(), 100));
            Assert.True(Game.Until(() => !ui.IsRunningGameOver(), 200));
            // Space restarts as well as X does, and the new stage plays the forest music again at
            // 0.6.
            Game.Press(KeyCode.Space);
            Assert.True(Game.Until(() => Player != player && Sequence.isStateGame, 500));
            Assert.True(Playing(SOUND_TYPE.BGM, Assets.BgmForest, 0.6f));
        }

        [Fact]
        public void TheStageMusicLoopsAtItsVolumeAndStatusNamesIt()
        {
            EnterForest1();
            Assert.True(Playing(SOUND_TYPE.BGM, Assets.BgmForest, 0.6f));
            // Exactly one BGM handler may be in use, because Single throws otherwise, and its
            // source must loop.
            Assert.True(Pool(SOUND_TYPE.BGM).Single(h => h.isUsing).source.loop);
            // Game.Status must name the clip and give its volume with two decimals.
            Assert.Contains("playing bgm_forest 0.60", Game.Status());
        }

        [Fact]
        public void TheStageMusicAskedForDuringItsFadeOutFadesBackIn()
        {
            EnterForest1();
            var sound = Finder.GetManager<SoundManager>();
            // The fade is started and then 60 frames are stepped, so that the music request below
            // arrives while the volume is still falling.
            sound.FadeOutBGM(2);
            Game.Frames(60);
            // The same clip is requested through PlaySE with the BGM type. Single shows that the
            // fading source is reused instead of a second one being started.
            sound.PlaySE(SOUND_TYPE.BGM, Assets.BgmForest);
            Game.Frames(1);
            var source = Pool(SOUND_TYPE.BGM).Single(h => h.isUsing).source;
            // One frame after the request the volume is still near 0.25, and it then rises back to
            // 0.6 within 50 frames.
            Assert.InRange(source.volume, 0.24f, 0.26f);
            Assert.True(Game.Until(() => source.volume == 0.6f, 50));
        }

        [Fact]
        public void HudFollowsHpStaminaAndThePortrait()
        {
            EnterForest1();
            var ui = Finder.GetManager<UIManager>();
            // arrayArrowNum holds the stamina digits. With 5, only digit 0 is shown, as num_5, and
            // digit 1 is disabled; with 12, digit 0 shows the tens.
            var digits = ui.uiMain.stamina.arrayArrowNum;
            Assert.Equal("HP_G", State(ui.uiMain.hp));
            Assert.Equal("num_5", digits[0].sprite.name);
            Assert.False(digits[1].enabled);

            // Stamina 12 fills both digits, and HP 4 moves the gauge from HP_G through HP_GtoY to
            // HP_Y. Two frames are enough for the HUD to react.
            Player.GetComponent<Stamina_Status>().stamina = 12;
            Player.GetComponent<HP_Status>().hp = 4;
            Game.Frames(2);
            Assert.Equal(new[] { "num_1", "num_2" }, digits.Select(d => d.sprite.name));
            Assert.Equal("HP_GtoY", State(ui.uiMain.hp));
            Assert.True(Game.Until(() => State(ui.uiMain.hp) == "HP_Y", 60));
            Assert.Equal("default", State(ui.uiLabine.mainAnimator));

            Player.GetComponent<HP_Status>().hp = 2;
            // At HP 2 the gauge reaches HP_R, the portrait switches to bad, and the player
            // Animator's pinch parameter is set.
            Assert.True(Game.Until(() => State(ui.uiMain.hp) == "HP_R", 60));
            Assert.Equal("bad", State(ui.uiLabine.mainAnimator));
            Assert.Equal(true, Player.GetComponent<Animator>().Parameter("pinch"));
            // The text Program.Show returns for UI_Main must contain these fragments, which mirror
            // the states asserted above.
            Assert.Contains("main bad | mask off | blink ", Program.Show("UI_Main"));
            Assert.Contains("HP HP_R | digit10 num_1 | digit1 num_2 | volume", Program.Show("UI_Main"));

            // A player who comes to the HUD's first stage hurt is shown in its state at once, with no transition.
            PassTheTitle();
            Assert.True(Game.Until(() => Loaded("UI_Main")));
            Player.GetComponent<HP_Status>().hp = 4;
            var hp = GameObject.Find("UI_Main/HP").transform;
            // Only the first state other than HP_G is checked, so passing through HP_GtoY on the
            // way to HP_Y would fail.
            Assert.True(Game.Until(() => State(hp) != "HP_G", 200));
            Assert.Equal("HP_Y", State(hp));
        }

        [Fact]
        public void CalcDamageRules()
        {
            EnterForest1();
            var damage = Finder.GetManager<DamageManager>();
            var player = Player.GetComponent<AttackTarget>();
            var target = Target.GetComponent<AttackTarget>();
            var hammer = Player.GetComponent<HammerAction>().hammerAnimator.GetComponent<Weapon>();
            var claw = Target.GetComponentInChildren<Weapon>();
            var arrow = Object.Instantiate(Player.GetComponent<ShootAction>().arrow).GetComponent<Weapon>();
            // With the player as its owner, the instantiated arrow counts as one of the player's
            // weapons.
            arrow.SetOwner(Player.GetComponent<WeaponOwner>());

            // Opposite: the player's weapons hit only others, the others' only the player; All hits anyone but the owner.
            damage.CalcDamage(player, hammer);
            damage.CalcDamage(target, claw);
            claw.attackParameter.attackType = AttackParameter.AttackType.All;
            damage.CalcDamage(target, claw);
            Assert.Equal(10, player.hpStatus.hp);
            Assert.Equal(2, target.hpStatus.hp);

            // A damaged target takes no hit until its stun ends, unless the weapon forces it.
            damage.CalcDamage(player, claw);
            damage.CalcDamage(player, claw);
            Assert.Equal(7, player.hpStatus.hp);
            claw.attackParameter.forceDamage = true;
            damage.CalcDamage(player, claw);
            Assert.Equal(4, player.hpStatus.hp);

            // The arrow flag stops arrows only; HP stops at 0.
            target.damagedAction.invalidDamageFlag = 1 << (int)DamagedAction.InvalidDamage.Arrow;
            damage.CalcDamage(target, arrow);
            Assert.Equal(2, target.hpStatus.hp);
            // Power 5 against 2 HP would go below zero. HP stops at 0 instead, and the target
            // counts as died.
            hammer.attackParameter.power = 5;
            damage.CalcDamage(target, hammer);
            Assert.Equal(0, target.hpStatus.hp);
            Assert.True(target.isDied);

            // A character hit before its first Update (made this frame) still takes the whole hit, damage voice too.
            var fresh = Object.Instantiate(Player).GetComponent<AttackTarget>();
            damage.CalcDamage(fresh, claw);
            Assert.Equal(7, fresh.hpStatus.hp);
            Assert.Same(claw, fresh.damagedAction.weapon);
        }
    }
}
