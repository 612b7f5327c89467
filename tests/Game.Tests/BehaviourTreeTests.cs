using ARPG.BehaviourTree;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class BehaviourTreeTests
    {
        static T At<T>(T node, float x) where T : Node
        {
            node.dataGUI.rect = new Rect(x, 0, 200, 100);
            return node;
        }

        static Conditional_SimpleReturn Returns(TypeStatus status, float x)
        {
            return At(new Conditional_SimpleReturn { data = { typeStatus = status } }, x);
        }

        /// <summary>Flattens a tree through its serialization callbacks and builds a new one from the lists.</summary>
        static BehaviourTree RoundTrip(BehaviourTree tree)
        {
            tree.OnBeforeSerialize();
            var copy = new BehaviourTree { listHierarchyNode = tree.listHierarchyNode, serializableData = tree.serializableData };
            copy.OnAfterDeserialize();
            copy.Initialize();
            return copy;
        }

        [Fact]
        public void TreeRebuiltFromItsFlatFormTicksWithTheSameResults()
        {
            // Root -> Selector [ Failure, Sequence [ Success, ChangeReturnValue(Success -> Running) [ Success ] ] ]
            var tree = new BehaviourTree();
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

            copy.Update();
            Assert.Equal(TypeStatus.Running, copy.nodeRoot.typeStatusResult);
            Assert.Equal(TypeStatus.Failure, copiedSelector.children[0].typeStatusResult);
            Assert.Equal(TypeStatus.Running, copiedSequence.typeStatusResult);
        }
    }
}
