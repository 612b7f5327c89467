using System.IO;
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    /// <summary>Jobs 26, 27: the game's integration tests and debug harnesses, each started in its own test stage.</summary>
    public class HarnessTests : PlayTest
    {
        /// <summary>
        /// The test sits beside the player and waits for the runner, on the player itself, or on Root with an enemy;
        /// the player's animator walks off a ledge into a fall, lands from an air swing, and falls after damage on a glide slope.
        /// </summary>
        [Theory]
        [InlineData("TI_Hammer4")]
        [InlineData("TI_Fall")]
        [InlineData("TI_Hammer2")]
        [InlineData("TI_Weapon5")]
        [InlineData("TI_JumpGlide_SustainPush")]
        [InlineData("TI_Zombie_HoldInputAndWalk")]
        public void AnIntegrationTestStageEndsInThePassItsCodeGives(string stage)
        {
            Game.Start(null, stage);

            Assert.True(Game.Until(() => Host.Verdicts.Count > 0, 1000));
            Assert.Equal(new[] { "Pass" }, Host.Verdicts.Values);
            Assert.Equal(stage, Host.LoadedScenes[0]);
        }

        [Fact]
        public void JumpHarnessShowsItsStateAndLogsOneJumpOnD()
        {
            Game.Start(null, "Test_Jump2");
            Assert.True(Game.Until(() => Host.GuiText.Contains("状態: Accept") && Sequence.isStateGame));

            Game.Press(KeyCode.D);
            Assert.Contains("テスト中: True", Host.GuiText);
            Assert.True(Game.Until(() => Host.GuiText.Contains("テスト中: False"), 300));
            var log = File.ReadAllText("jump.log");
            Assert.Contains("jump   state: JumpUp", log);
            Assert.Contains("ground state: Sky", log);
        }
    }
}
