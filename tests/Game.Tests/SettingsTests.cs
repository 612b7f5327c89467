/*
 * Drives pause, key configuration, the volume slider and save data the way a player would, through
 * key presses and clicks on UI_Configuration buttons in Forest1 or on the title. Each helper looks
 * its manager up through Finder on every access, so after a restart it reads the new run's
 * objects. Rebinding tests read back the saved key triples. The last tests quit and restart the
 * game, or start it on a prepared save file, and check what the DataManager loaded.
 */
using System;
using System.IO;
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    /// <summary>Jobs 15-17: pause, key configuration and volume, save data.</summary>
    public class SettingsTests : PlayTest
    {
        static UI_Configuration Ui { get { return Finder.GetManager<UIManager>().uiConfiguration; } }

        static DataManager Data { get { return Finder.GetManager<DataManager>(); } }

        /// <summary>
        /// The dictionary is keyed by the enum's name, so InputValue.Attack reads the "Attack"
        /// entry. Each entry checked here holds three slots, which match the Key0 to Key2 buttons.
        /// </summary>
        static KeyCode[] Keys(InputValue input) { return Data.saveData._dictionaryKeyCode[input.ToString()]; }

        static void Click(string button) { Program.Click("UI_Configuration/" + button); }

        static Flag NewFlag(string guid, FlagType type)
        {
            // The guid and type from CreateNewFlag are overwritten so that the test chooses the
            // guid it later passes to SetFlag.
            var flag = Flag.CreateNewFlag();
            flag.guid = guid;
            flag.type = type;
            return flag;
        }

        [Fact]
        public void PauseFreezesEverythingUnderRootAndShowsTheConfigurationUntilPausedAgain()
        {
            EnterForest1();
            // The long duration keeps the particles running while the game is paused, so isPaused
            // below means that pause stopped them and not that they had ended.
            var sparks = Build.Obj("sparks", Player.transform.parent).AddComponent<ParticleSystem>();
            sparks.duration = 100;
            var body = Player.GetComponent<Rigidbody2D>();
            // Right is held and a jump is pressed five frames before pausing, so the player has
            // both rightward and upward speed for the resume check to find again.
            Host.SetKey(KeyCode.RightArrow, true);
            Game.Press(KeyCode.C);
            Game.Frames(5);

            Game.Press(KeyCode.Escape);
            // The position is taken after pausing, and thirty frames must not change it.
            var at = Player.transform.position;
            Game.Frames(30);
            Assert.Equal(at, Player.transform.position);
            Assert.True(body.isKinematic);
            Assert.False(Player.GetComponent<PlayerControler>().enabled);
            Assert.True(sparks.isPaused);
            Assert.True(Ui.gameObject.activeSelf);

            // P is Pause's second default key, as the Pause triple checked in a later test shows,
            // so pressing it unpauses.
            Game.Press(KeyCode.P);
            Assert.False(body.isKinematic);
            // Both speed components still being positive means that resuming restored the velocity
            // held before the pause instead of leaving it at zero.
            Assert.True(body.velocity.x > 0 && body.velocity.y > 0);
            Assert.True(Player.GetComponent<PlayerControler>().enabled);
            Assert.True(sparks.isPlaying);
            Assert.False(Ui.gameObject.activeSelf);
            Game.Frames(5);
            Assert.True(Player.transform.position.x > at.x);
        }

        [Fact]
        public void PauseIsRefusedAfterADefiniteDeath()
        {
            EnterForest1();
            Sequence.SetDefiniteDead();
            Game.Press(KeyCode.Escape);
            Assert.False(Finder.GetManager<TimeManager>().isPause);
            Assert.False(Ui.gameObject.activeSelf);
        }

        [Fact]
        public void AKeyReboundWhilePausedWorksInPlayResetGivesTheDefaultBackAndTheSliderSetsTheVolume()
        {
            EnterForest1();
            Game.Press(KeyCode.Escape);
            Click("Next");
            // Next moves the page from Attack to Jump, and Prev returns to Attack, so Key0 then
            // edits Attack's first slot.
            Assert.Equal("Jump", Ui.textLabel.text);
            Click("Prev");
            Click("Key0");
            Assert.False(Ui.arrayButtonKeyConfigKeyCode[0].interactable);
            Game.Press(KeyCode.A);
            // Only slot 0 is replaced, and the other two slots keep JoystickButton2 and None.
            Assert.Equal(new[] { KeyCode.A, KeyCode.JoystickButton2, KeyCode.None }, Keys(InputValue.Attack));
            Program.Slide("UI_Configuration/SliderBGM", 0.5f);
            // One frame passes before the slider value shows up in AudioListener.volume.
            Game.Frames(1);
            Assert.Equal(0.5f, AudioListener.volume);

            Game.Press(KeyCode.Escape);
            Game.Press(KeyCode.A);
            var hammer = Player.GetComponent<HammerAction>();
            // With the game unpaused, A must now start the hammer within five frames, and the
            // attack is allowed to finish before the next pause.
            Assert.True(Game.Until(() => hammer.isAttacking, 5));
            Assert.True(Game.Until(() => !hammer.isAttacking));

            Game.Press(KeyCode.Escape);
            // Reset on the Attack page brings back Attack's default first key X.
            Click("Reset");
            Assert.Equal(KeyCode.X, Keys(InputValue.Attack)[0]);
        }

        [Fact]
        public void AReboundKeyIsClearedFromTheOtherInputsUntilAllAreReset()
        {
            EnterForest1();
            Game.Press(KeyCode.Escape);
            Click("Key0");
            Game.Press(KeyCode.C);
            Assert.Equal(KeyCode.C, Keys(InputValue.Attack)[0]);
            // C was Jump's first default key, as the AllReset check shows. Binding it to Attack
            // empties that slot to None and leaves Jump's other two slots alone.
            Assert.Equal(new[] { KeyCode.None, KeyCode.JoystickButton1, KeyCode.Space }, Keys(InputValue.Jump));

            Click("AllReset");
            Assert.Equal(KeyCode.X, Keys(InputValue.Attack)[0]);
            Assert.Equal(KeyCode.C, Keys(InputValue.Jump)[0]);
        }

        [Fact]
        public void EscapeIsIgnoredWhileASlotWaitsForAKey()
        {
            EnterForest1();
            Game.Press(KeyCode.Escape);
            // Pause is moved off Escape first, so that Escape reaches the waiting slot without unpausing.
            for (int i = 0; i < 3; i++) Click("Next");
            Click("Key0");
            // Q takes Pause's first slot. Key1 then waits for a key, and Escape leaves both P in
            // that slot and the button still waiting.
            Game.Press(KeyCode.Q);
            Click("Key1");
            Game.Press(KeyCode.Escape);
            Assert.Equal(new[] { KeyCode.Q, KeyCode.P, KeyCode.JoystickButton7 }, Keys(InputValue.Pause));
            Assert.False(Ui.arrayButtonKeyConfigKeyCode[1].interactable);

            Game.Press(KeyCode.W);
            Assert.Equal(new[] { KeyCode.Q, KeyCode.W, KeyCode.JoystickButton7 }, Keys(InputValue.Pause));
        }

        [Fact]
        public void GlobalFlagsKeysAndVolumeSurviveARestart()
        {
            EnterForest1();
            Game.Press(KeyCode.Escape);
            Click("Key0");
            Game.Press(KeyCode.A);
            Program.Slide("UI_Configuration/SliderBGM", 0.5f);
            Game.Frames(1);
            // One Global and one Stage flag are set before quitting. After the restart only the
            // Global one still reads as set.
            Data.flagData.flagArray = new[] { NewFlag("kept", FlagType.Global), NewFlag("cleared", FlagType.Stage) };
            Data.saveData.SetFlag("kept", true);
            Data.saveData.SetFlag("cleared", true);
            Host.Quit();

            Game.Start();
            Assert.True(Game.Until(() => Loaded("Title") && Sequence.isStateGame));
            Assert.Equal(KeyCode.A, Keys(InputValue.Attack)[0]);
            Assert.Equal(0.5f, AudioListener.volume);
            Assert.True(Data.saveData.IsFlag("kept"));
            Assert.False(Data.saveData.IsFlag("cleared"));
        }

        [Theory]
        [InlineData("{\"_mainVolume\":0.7,", 0.2f)]
        [InlineData("{\"_flagGuidArray\":[],\"_mainVolume\":0.7,\"_keycodeArray\":[{\"code\":[97]}]}", 0.7f)]
        public void AnUnreadableFileGivesNewDataAndAWrongKeyCountTheDefaultKeys(string text, float volume)
        {
            // File.WriteAllText does not create folders, so the save folder has to exist first.
            Directory.CreateDirectory("ARPG_Data/SaveData");
            File.WriteAllText("ARPG_Data/SaveData/default.json", text);
            Game.Start();
            Assert.True(Game.Until(() => Loaded("Title") && Sequence.isStateGame));

            // In the first case the text is cut off, so new data with volume 0.2 is used. In the
            // second case the file reads but its key array has one entry, so the volume 0.7 stays
            // while the keys fall back to the defaults.
            Assert.Equal(volume, Data.saveData.GetMainVolume());
            // Every InputValue is compared in enum order with the default key table.
            Assert.Equal(Data.saveData.arrayDefaultKeyCode, Enum.GetValues<InputValue>().Select(Keys));
        }
    }
}
