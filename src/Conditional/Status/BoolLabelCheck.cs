/*
 * A status checker that returns Success when a bool blackboard entry is true and Failure when it
 * is false. Init does nothing, so the entry is read on every update and changes show up at once.
 */
using UnityEngine;
using ARPG.BehaviourTree;

namespace Conditional.Status
{
    /// <summary>
    /// Label参照して返す
    /// 失敗の時がある
    /// </summary>
    public class BoolLabelCheck : StatusCheckerBase
    {
        /// <summary>
        /// Holds the last value read by OnUpdate.
        /// </summary>
        public bool retVal;
        /// <summary>
        /// このチェッカーの説明を返す
        /// </summary>
        public override string explain { get { return "BT_ParamのタイプがBoolのものの値を返します"; } }

        /// <summary>
        /// 初期化を通知
        /// </summary>
        public override void Init()
        { }

        /// <summary>
        /// 状態チェック
        /// </summary>
        /// <returns>チェックの結果</returns>
        public override TypeStatus OnUpdate()
        {
            retVal = paramsControler.GetObject<bool>(data.label);

            if(retVal == true)
            {
                return TypeStatus.Success;
            }

            return TypeStatus.Failure;
        }
    }
}
