/*
 * A status checker that succeeds once the blackboard DeadAction, resolved once in Init, reports
 * isDied; it fails while alive or when the entry is missing. Unlike DeadAnimationCheck, it never
 * returns Running.
 */
using UnityEngine;
using ARPG.BehaviourTree;
using ARPG;

namespace Conditional.Status
{

    /// <summary>
    /// 死んでいるかのチェッカー
    /// </summary>
    public class DeadCheck : StatusCheckerBase
    {
        /// <summary>
        /// チェック用の状態
        /// </summary>
        public DeadAction deadAction { get; private set; }

        /// <summary>
        /// このチェッカーの説明を返す
        /// </summary>
        public override string explain { get { return "死んでいる場合にSuccessを返します"; } }

        /// <summary>
        /// 初期化を通知
        /// </summary>
        public override void Init()
        {
            // A null lookup is kept and turned into Failure on each update.
            deadAction = paramsControler.GetObject<DeadAction>(data.label);
        }

        /// <summary>
        /// 状態チェック
        /// </summary>
        /// <returns>チェックの結果</returns>
        public override TypeStatus OnUpdate()
        {
            if (deadAction == null) return TypeStatus.Failure;

            if (deadAction.isDied)
            {
                return TypeStatus.Success;
            }
            return TypeStatus.Failure;
        }

    }
}
