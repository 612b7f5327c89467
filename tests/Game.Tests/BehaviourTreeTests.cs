using System;
using System.Linq;
using ARPG.BehaviourTree;
using Conditional.Status;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class BehaviourTreeTests
    {
        /// <summary>
        /// xUnit builds a new instance of this class for each test, so this reset runs before every
        /// test and empties the shared static world.
        /// </summary>
        public BehaviourTreeTests() { Host.Reset(); }

        static T At<T>(T node, float x) where T : Node
        {
            // Only x differs between the nodes built here; y, width and height are the same for
            // all of them.
            node.dataGUI.rect = new Rect(x, 0, 200, 100);
            return node;
        }

        static Conditional_SimpleReturn Returns(TypeStatus status, float x)
        {
            return At(new Conditional_SimpleReturn { data = { typeStatus = status } }, x);
        }

        static Conditional_SimpleReturn Returns(char status)
        {
            // Any letter other than S or F gives Running, so 'R' and any unexpected character both
            // map to TypeStatus.Running.
            return Returns(status == 'S' ? TypeStatus.Success : status == 'F' ? TypeStatus.Failure : TypeStatus.Running, 0);
        }

        /// <summary>Adds the children in run order: composites sort them by their editor x.</summary>
        static T Of<T>(T parent, params Node[] children) where T : Node
        {
            // Each child's index becomes its x, overwriting any x it had. In Of(seq, a, b), a gets
            // x 0 and b gets x 1, so the argument order is the run order.
            for (int i = 0; i < children.Length; i++) parent.AddNode(At(children[i], i));
            return parent;
        }

        static BT_Param P(string label, TypeBase type, string value, UnityEngine.Object obj = null)
        {
            return new BT_Param { label = label, typeBase = type, value = value, obj = obj };
        }

        static ActSetParameter Set(string label, TypeBase type, string value, ActSetParameter.SetType how)
        {
            return new ActSetParameter { data = { label = label, type = type, path = value, setType = how } };
        }

        /// <summary>The tree rebuilt from its flat form and started with a BehaviourPlayer holding the parameters, as BehaviourPlayer does.</summary>
        static BehaviourTree Started(Node top, params BT_Param[] parameters)
        {
            var player = new GameObject("enemy").AddComponent<BehaviourPlayer>();
            player.bt_paramArrays = new[] { new BT_ParamArray { paramArray = parameters } };
            var built = new BehaviourTree();
            built.nodeRoot.AddNode(top);
            // The tree that runs is the rebuilt copy, so every test also goes through the
            // flatten-and-rebuild path.
            var tree = RoundTrip(built);
            tree.SetMaster(player);
            tree.Start();
            return tree;
        }

        /// <summary>The root's result of each tick, as letters: S, F, R.</summary>
        static string Ticks(BehaviourTree tree, int count)
        {
            var results = "";
            for (int i = 0; i < count; i++)
            {
                tree.Update();
                // Takes the first letter of the enum name, so Success gives 'S', Failure 'F' and
                // Running 'R'. Three ticks of Running, Running, Success give "RRS".
                results += tree.nodeRoot.typeStatusResult.ToString()[0];
            }
            return results;
        }

        /// <summary>Flattens a tree through its serialization callbacks and builds a new one from the lists.</summary>
        static BehaviourTree RoundTrip(BehaviourTree tree)
        {
            tree.OnBeforeSerialize();
            var copy = new BehaviourTree { listHierarchyNode = tree.listHierarchyNode, serializableData = tree.serializableData };
            // OnAfterDeserialize rebuilds the copy from the two flat lists, and Initialize follows
            // it; every tree the tests run is made in this order.
            copy.OnAfterDeserialize();
            copy.Initialize();
            return copy;
        }

        [Fact]
        public void TreeRebuiltFromItsFlatFormTicksWithTheSameResults()
        {
            // Root -> Selector [ Failure, Sequence [ Success, ChangeReturnValue(Success -> Running) [ Success ] ] ]
            var tree = new BehaviourTree();
            // Nodes are added out of run order and the x values decide it. Under the selector,
            // Failure (x 1) comes before Sequence (x 2). Under the sequence, Success (x 1) comes
            // before the decorator (x 2). The index checks after the round trip confirm this
            // order.
            var selector = At(new Selector(), 0);
            var sequence = At(new Sequence(), 2);
            var change = At(new Decorator_ChangeReturnValue { data = { fromType = TypeStatus.Success, toType = TypeStatus.Running } }, 2);
            tree.nodeRoot.AddNode(selector);
            selector.AddNode(sequence);
            selector.AddNode(Returns(TypeStatus.Failure, 1));
            sequence.AddNode(change);
            sequence.AddNode(Returns(TypeStatus.Success, 1));
            change.AddNode(Returns(TypeStatus.Success, 0));

            var copy = RoundTrip(tree);

            var copiedSelector = Assert.IsType<Selector>(Assert.Single(copy.nodeRoot.children));
            Assert.IsType<Conditional_SimpleReturn>(copiedSelector.children[0]);
            var copiedSequence = Assert.IsType<Sequence>(copiedSelector.children[1]);
            var copiedChange = Assert.IsType<Decorator_ChangeReturnValue>(copiedSequence.children[1]);
            Assert.Equal(TypeStatus.Running, copiedChange.data.toType);

            // Expected trace: Failure fails, so the selector moves on to the sequence. Its Success
            // passes, then the decorator's child succeeds and the decorator turns Success into
            // Running. The sequence, the selector and the root all report Running.
            copy.Update();
            Assert.Equal(TypeStatus.Running, copy.nodeRoot.typeStatusResult);
            Assert.Equal(TypeStatus.Failure, copiedSelector.children[0].typeStatusResult);
            Assert.Equal(TypeStatus.Running, copiedSequence.typeStatusResult);

            // Its children given again in another order.
            copiedSelector.SetAllNode(copiedSelector.children.OrderByDescending(n => n.dataGUI.rect.x));
            Assert.Same(copiedSequence, copiedSelector.children[0]);
            Assert.Equal(2, copiedSelector.children.Count);
        }

        /// <summary>
        /// Each letter of the second argument is one child, run left to right, and the third is the
        /// root's result after one tick. For example, Sequence "SRF" gives R, because the Running
        /// child stops it before the Failure is reached.
        /// </summary>
        [Theory]
        [InlineData("Sequence", "SS", "S")]
        [InlineData("Sequence", "SFS", "F")]
        [InlineData("Sequence", "SRF", "R")]
        [InlineData("Selector", "FS", "S")]
        [InlineData("Selector", "FF", "F")]
        [InlineData("Selector", "FRS", "R")]
        [InlineData("Selector_From1", "FSR", "S")]
        [InlineData("AllSuccess", "SR", "S")]
        [InlineData("AllSuccess", "SF", "R")]
        [InlineData("OneFailure", "SF", "S")]
        // "!": judgeEnd, the node ends as soon as its result is settled.
        [InlineData("AllSuccess!", "SS", "S")]
        [InlineData("AllSuccess!", "SR", "R")]
        [InlineData("OneFailure!", "SS", "F")]
        public void CompositesCombineTheirChildrensResults(string composite, string children, string expected)
        {
            // Names other than the first three are parsed as a MultiType after any trailing '!' is
            // trimmed. The '!' also sets judgeEnd, and a name that is not a member makes
            // Enum.Parse throw.
            Node node = composite == "Sequence" ? new Sequence() : composite == "Selector" ? new Selector() : composite == "Selector_From1" ? new Selector_From1()
                : new MultiExection { data = { multiType = Enum.Parse<MultiExection.MultiType>(composite.TrimEnd('!')), resultStatus = TypeStatus.Success, judgeEnd = composite.EndsWith("!") } };
            Assert.Equal(expected, Ticks(Started(Of(node, children.Select(c => (Node)Returns(c)).ToArray())), 1));
        }

        [Theory]
        [InlineData("Repeater", 'S', "RRS")]
        [InlineData("Limit", 'S', "SSFF")]
        [InlineData("Invert", 'R', "S")]
        public void DecoratorsTurnTheirChildsResultsOverTicks(string decorator, char child, string expected)
        {
            Node node = decorator == "Repeater" ? new Decorator_Repeater { data = { count = 3 } }
                : decorator == "Limit" ? new Decorator_Limit { data = { count = 3, typeLimitExection = Decorator_Limit.TypeLimitExection.Failure } }
                : new Decorator_ReturnValue { data = { typeReturn = Decorator_ReturnValue.TypeReturn.Invert } };
            // Ticks as many times as the expected string is long: three for Repeater's "RRS", four
            // for Limit's "SSFF" and one for Invert.
            Assert.Equal(expected, Ticks(Started(Of(node, Returns(child))), expected.Length));
        }

        [Fact]
        public void RunningBranchIsResumedAcrossTicksUntilAHigherOneTakesOver()
        {
            var tree = Started(Of(new Selector_From1(),
                    new Conditional_Status { data = { label = "stop", checkType = CheckType.IsBoolLabel } },
                    Of(new Sequence(), Set("count", TypeBase.Integer, "1", ActSetParameter.SetType.Add), Returns('R'))),
                P("count", TypeBase.Integer, "0"), P("stop", TypeBase.Bool, "false"));
            var parameters = tree.paramsControler;

            // Two ticks give Running, but count is only 1: the second tick resumes at the Running
            // child and does not repeat the add.
            Assert.Equal("RR", Ticks(tree, 2));
            Assert.Equal(1, parameters.GetObject<int>("count"));
            parameters.UpdateBool("stop", "true");
            // With stop true, the first child succeeds and the selector reports S. Once stop is
            // false again, the sequence reruns from its start, so the add runs again and count
            // reaches 2.
            Assert.Equal("S", Ticks(tree, 1));
            parameters.UpdateBool("stop", "false");
            Assert.Equal("R", Ticks(tree, 1));
            Assert.Equal(2, parameters.GetObject<int>("count"));
        }

        [Fact]
        public void ParametersSetByActSetParameterAreReadBackAndUnknownLabelsFallBackToTheStage()
        {
            var target = new GameObject("target");
            var anchor = new GameObject("anchor");
            // The anchor sits one unit along x inside the target, with local pose kept because
            // worldPositionStays is false.
            anchor.transform.SetParent(target.transform, false);
            anchor.transform.localPosition = new Vector3(1, 0, 0);
            var goal = new GameObject("goal");
            goal.transform.position = new Vector3(10, 2, 0);
            var tree = Started(Of(new Sequence(),
                    Set("hp", TypeBase.Integer, "3", ActSetParameter.SetType.Add),
                    new ActSetParameter { data = { label = "aim", type = TypeBase.Object, setLabel = "target" } },
                    Set("base", TypeBase.Float, "4", ActSetParameter.SetType.Set),
                    new ActUpdateValue { data = { targetLabel = "ref", typeBase = TypeBase.Float } },
                    Of(new Selector(), new Conditional_Collision { data = { ownCollisionLabel = "target", targetCollisionLabel = "missing" } }, Returns('S')),
                    new ActMoveObject { data = { useAnchor = true, targetLabel = "target", targetAnchorLabel = "anchor", moveToLabel = "goal" } }),
                P("hp", TypeBase.Integer, "2"), P("target", TypeBase.Object, null, target), P("base", TypeBase.Float, "1"), P("ref", TypeBase.Reference, "base"),
                P("anchor", TypeBase.Object, null, anchor), P("goal", TypeBase.Object, null, goal));
            // The stage is made after the tree has started, yet the test expects the label that
            // only the stage holds, onStage, to give 7.
            var stage = new GameObject("Root") { tag = "Root" }.AddComponent<Stage>();
            stage.stageParamArrays = new[] { new BT_ParamArray { paramArray = new[] { P("onStage", TypeBase.Float, "7") } } };
            var parameters = tree.paramsControler;

            // "ref" is a Reference whose value names "base", so reading it gives base's value: 1
            // now, and 4 after the tick sets base to 4.
            Assert.Equal(1, parameters.GetObject<float>("ref"));
            // The collision check names the label "missing", which no parameter holds. The
            // selector's trailing Success lets the sequence go on to the move.
            Assert.Equal("S", Ticks(tree, 1));
            // The Add step turns hp 2 plus 3 into 5.
            Assert.Equal(5, parameters.GetObject<int>("hp"));
            Assert.Same(target, parameters.GetGameObject("aim"));
            Assert.Equal(4, parameters.GetObject<float>("ref"));
            // The anchor, not the target, is expected to end at the goal's position of (10, 2, 0).
            Assert.Equal(new Vector3(10, 2, 0), anchor.transform.position);
            Assert.Equal(7, parameters.GetObject<float>("onStage"));
            // A label found on neither the tree nor the stage gives null for a reference type and
            // 0 for an int.
            Assert.Null(parameters.GetObject<Transform>("missing"));
            Assert.Equal(0, parameters.GetObject<int>("missing"));
        }
    }
}
