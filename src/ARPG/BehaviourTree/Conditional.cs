/*
 * Leaf node type: it refuses attached children and counts as valid only when it has none.
 */
namespace ARPG.BehaviourTree
{
    /// <summary>
    /// 条件付けのためのクラス
    /// </summary>
    public class Conditional : NodeChild
    {
        /// <summary>
        /// 妥当性判定
        /// </summary>
        public override bool isValid
        {
            get
            {
                // Any attached child makes the conditional invalid.
                return children.Count == 0;
            }
        }

        /// <summary>
        /// 子供を持てるかどうか
        /// </summary>
        public override bool enabledAtachChild
        {
            get
            {
                return false;
            }
        }

        public override string GetDispText()
        {
            return base.GetDispText();
        }
    }
}
