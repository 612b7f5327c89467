/*
 * A status checker that succeeds while the blackboard BindedAction, resolved once in Init, reports
 * isBinded. It fails otherwise, and when the entry is missing.
 */
using UnityEngine;
using ARPG.BehaviourTree;
using ARPG;

namespace Conditional.Status
{

    /// <summary>
    /// バインドされているかのチェッカー
    /// </summary>
    public class BindedCheck : StatusCheckerBase
    {
        /// <summary>
        /// チェック用の状態
        /// </summary>
        public BindedAction bindedAction { get; private set; }

        /// <summary>
        /// このチェッカーの説明を返す
        /// </summary>
        public override string explain { get { return "死んでいる場合にSuccessを返します"; } }

        /// <summary>
        /// 初期化を通知
        /// </summary>
        public override void Init()
        {
            // Resolved once; OnUpdate then reads only isBinded on this stored reference.
            bindedAction = paramsControler.GetObject<BindedAction>(data.label);
        }

        /// <summary>
        /// 状態チェック
        /// </summary>
        /// <returns>チェックの結果</returns>
        public override TypeStatus OnUpdate()
        {
            if (bindedAction == null) return TypeStatus.Failure;

            if (bindedAction.isBinded)
            {
                return TypeStatus.Success;
            }
            return TypeStatus.Failure;
        }
    }
}
