/*
 * Round-trips two kinds of game data and checks that nothing is lost. A SaveData is written by its
 * own Save and read back by Load. A behaviour tree is passed through JsonUtility.ToJson and
 * FromJson, keeping each node's data, its child order and its parent link.
 */
using System.IO;
using ARPG.BehaviourTree;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The game's data written and read back through JsonUtility: save data and behaviour trees.</summary>
    public class JsonTests : PlayTest
    {
        [Fact]
        public void SaveDataKeepsFlagsKeysAndVolumeThroughItsOwnSaveAndLoad()
        {
            var data = SaveData.Load("default");
            data.SetFlag("door_opened", true);
            data.SetMainVolume(0.7f);
            // Only Jump is rebound, so the Attack check below shows that an input left alone keeps
            // its three default slots through the save.
            data._dictionaryKeyCode["Jump"] = new[] { KeyCode.J, KeyCode.None, KeyCode.Space };
            data.Save();

            // The relative path resolves inside the temporary working folder that PlayTest sets
            // up, so each run starts with no save file.
            Assert.True(File.Exists("ARPG_Data/SaveData/default.json"));
            var loaded = SaveData.Load("default");
            Assert.True(loaded.IsFlag("door_opened"));
            Assert.Equal(0.7f, loaded.GetMainVolume());
            Assert.Equal(new[] { KeyCode.J, KeyCode.None, KeyCode.Space }, loaded._dictionaryKeyCode["Jump"]);
            Assert.Equal(new[] { KeyCode.X, KeyCode.JoystickButton2, KeyCode.None }, loaded._dictionaryKeyCode["Attack"]);
        }

        [Fact]
        public void BehaviourTreeComesBackFromItsJsonWithNodesAndHierarchy()
        {
            var tree = new BehaviourTree();
            // The nested initializer sets power on the data object the node already holds rather
            // than creating a new one, so a fresh node's data must not be null.
            var sequence = new Sequence { data = { power = 3 } };
            tree.nodeRoot.AddNode(sequence);
            sequence.AddNode(new ActMove { data = { axis = -2 } });
            sequence.AddNode(new Conditional_SimpleReturn { data = { typeStatus = TypeStatus.Success } });

            var json = JsonUtility.ToJson(tree);
            var loaded = JsonUtility.FromJson<BehaviourTree>(json);

            var loadedSequence = Assert.IsType<Sequence>(Assert.Single(loaded.nodeRoot.children));
            Assert.Equal(3, loadedSequence.data.power);
            Assert.Equal(-2, Assert.IsType<ActMove>(loadedSequence.children[0]).data.axis);
            Assert.Equal(TypeStatus.Success, Assert.IsType<Conditional_SimpleReturn>(loadedSequence.children[1]).data.typeStatus);
            // Assert.Same compares references, so the child's parent must be the loaded root
            // object itself, not an equal copy.
            Assert.Same(loaded.nodeRoot, loadedSequence.parent);
        }
    }
}
