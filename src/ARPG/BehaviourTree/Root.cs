/*
 * Top node of the tree. Each update runs only its first child and returns that child's status, or
 * Failure when there are no children; further children are never updated.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
    /// <summary>
    /// BTノードの根大本部分
    /// これだけは必ずあるべし
    /// </summary>
    public class Root : Node
    {
        public Data data;
        [System.Serializable]
        public struct Data
        {
        }

        /// <summary>
        /// 接続変更許可
        /// </summary>
        public override bool enabledAtachChild
        {
            get { return true; }
        }


        /// <summary>
        /// 標示名を取得する
        /// </summary>
        /// <returns>表示名</returns>
        public override string GetDispText()
        {
            string strResult = base.GetDispText();
            // Appends the root marker after whatever the base display text contains.
            strResult += "root\n";
            return strResult;
        }
        
        /// <summary>
        /// 更新
        /// </summary>
        /// <returns>処理の結果</returns>
        protected override TypeStatus OnUpdate()
        {
            TypeStatus retStatus = TypeStatus.Failure;

            if (children.Count > 0)
            {
                retStatus = children[0].Update();//子ノードを更新して状態を返す
            }
            return retStatus;//ステータスを返す
        }
    }
}
