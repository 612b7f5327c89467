/*
 * Holds a node tree under a Root and converts it to and from a flat form for Unity serialization.
 * Before serializing, nodes are numbered depth-first and each becomes a HierarchyNode listing its
 * child indices, while its data goes to SerializableData. After deserializing, nodes are recreated
 * by index and relinked from those lists. At runtime SetMaster binds the tree to a BehaviourPlayer
 * and must come before Start, which hands the root to the params controller. Update then clears
 * reservations and ticks the root each frame, and value and object lookups are forwarded to the
 * player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MyExtension;
using ARPG.BehaviourTree;

namespace ARPG.BehaviourTree
{
    /// <summary>
    /// アクションなどの母体となる木のクラス
    /// </summary>
    [Serializable]
    public class BehaviourTree : ISerializationCallbackReceiver
    {
        [Serializable]
        public struct HierarchyNode
        {
            public string name;
            public int index;
            public List<int> children;
        }

        public List<HierarchyNode> listHierarchyNode;
        public SerializableData serializableData;

        public Root nodeRoot;

        /// <summary>
        /// Both prefix getters read the player, so SetMaster must have run before they are used.
        /// </summary>
        public string animPrefix
        {
            get { return btPlayer.animPrefix; }
        }
        public bool useAnimPrefix
        {
            get { return btPlayer.useAnimPrefix; }
        }

        public GameObject objectMaster { get; private set; }
        public BehaviourPlayer btPlayer { get; private set; }
        public BT_ParamsControler paramsControler { get; private set; }

        public Node copyNodeTmp { get; set; }


        public BehaviourTree()
        {
            nodeRoot = new Root();
        }

        /// <summary>
        /// 通番の振りなおし
        /// </summary>
        public void Renumbering()
        {
            _Renumbering(nodeRoot, 0);
        }

        /// <summary>
        /// Assigns pre-order numbers and returns the next free one: a root with children A (holding
        /// A1) and B gets root 0, A 1, A1 2, B 3, and the call returns 4.
        /// </summary>
        int _Renumbering(Node inNode, int inIndex)
        {
            inNode.indexSeriealized = inIndex++;

            foreach (var child in inNode.children)
            {
                inIndex = _Renumbering(child, inIndex);
            }
            return inIndex;
        }

        /// <summary>
        /// シリアライズ前の処理
        /// </summary>
        public void OnBeforeSerialize()
        {
            listHierarchyNode = new List<HierarchyNode>();
            serializableData = new SerializableData();

            _CreateNode(0, nodeRoot);
        }

        /// <summary>
        /// Uses the same pre-order numbering as _Renumbering and returns the last index used in
        /// this subtree.
        /// </summary>
        int _CreateNode(int inIndex, Node inNode)
        {
            int currentIndex = inIndex;

            var hierarchyNode = new HierarchyNode();
            hierarchyNode.index = currentIndex;

            serializableData.SetWriteData(currentIndex, inNode);


            var children = new List<int>();
            foreach (var node in inNode.children)
            {
                // A child's index is one past the last index of the previous sibling's subtree:
                // for a root with A (holding A1) and B, the root lists children 1 and 3.
                children.Add(currentIndex += 1);
                currentIndex = _CreateNode(currentIndex, node);
            }
            hierarchyNode.children = children;

            // Entries are added after their subtree, so the list runs child-first, e.g. A1, A, B,
            // root.
            listHierarchyNode.Add(hierarchyNode);

            return currentIndex;
        }

        /// <summary>
        /// デシリアライズ後の処理
        /// </summary>
        public void OnAfterDeserialize()
        {
            var dictIndex2Node = serializableData.CreateDictionaryIndex2Node();
            foreach (var node in dictIndex2Node.Values)
            {
                node.tree = this;
            }

            foreach (var hierarchyNode in listHierarchyNode)
            {
                // An index missing from the deserialized data throws KeyNotFoundException here.
                var node = dictIndex2Node[hierarchyNode.index];
                node.SetAllNode(
                    hierarchyNode.children.Select(index => dictIndex2Node[index]));

                // The node at index 0 becomes nodeRoot only if it is a Root; otherwise an error is
                // logged and nodeRoot is not replaced.
                if(node.indexSeriealized == 0)
                {
                    if(node is Root)
                    {
                        nodeRoot = node as Root;
                    }
                    else
                    {
                        Debug.LogError("index 0 がRootNodeじゃありません");
                    }
                }
            }
        }

        public void Initialize()
        {
            nodeRoot.Initialize();
        }

        public void Start()
        {
            paramsControler.Start(nodeRoot);

            nodeRoot.Start();
        }

        public string GetBTValue(string inKey)
        {
            return btPlayer.GetBTValue(inKey);
        }

        public void SetBTValue(string inKey, string inValue)
        {
            btPlayer.SetBTValue(inKey, inValue);
        }

        public BT_Object GetBT_Object(string inKey)
        {
            return btPlayer.GetBT_Object(inKey);
        }

        public void SetBT_Object(string inKey , BT_Object inObject)
        {
            btPlayer.SetBT_Object(inKey, inObject);
        }

        public void SetMaster(BehaviourPlayer inPlayer)
        {
            objectMaster = inPlayer.gameObject;
            btPlayer = inPlayer;
            paramsControler = new BT_ParamsControler();
            paramsControler.Setup(btPlayer.bt_paramArrays, btPlayer.cognate);
        }

        public void Update()
        {
            // 予約クリアして全部のノードを実行できる状態にする
            nodeRoot.SetReady(false);

            nodeRoot.Update();
        }

        /// <summary>
        /// Passes the other flag to SetReady than Update does, and does not tick the root.
        /// </summary>
        public void AllReset()
        {
            // 予約クリアして全部のノードを実行できる状態にする
            nodeRoot.SetReady(true);
        }

        /// <summary>
        /// 全てのNodeを返す
        /// </summary>
        public IEnumerable<Node> GetAllNode(bool isContainRoot = true)
        {
            // Yields lazily: the root first when requested, then whatever GetChildrenRecursion
            // returns.
            if (isContainRoot)
            {
                yield return nodeRoot;
            }

            foreach (var child in nodeRoot.GetChildrenRecursion())
            {
                yield return child;
            }
        }
    } //class
}
