using UnityEngine;

namespace ARPG.BehaviourTree
{
    /// <summary>
    /// 木をまとめるコンテナノード
    /// Like Root it runs its first child and returns that child's
    /// status, but it sits inside the tree.
    /// </summary>
    public class Utility_TreeContainer : NodeChild
    {
        public Data data;

        /// <summary>
        /// 更新
        /// </summary>
        /// <returns>子ノードの結果</returns>
        protected override TypeStatus OnUpdate()
        {
            TypeStatus retStatus = TypeStatus.Failure;

            if (children.Count > 0)
            {
                retStatus = children[0].Update();
            }
            return retStatus;
        }

        [System.Serializable]
        public struct Data
        {
        }
    }
}
