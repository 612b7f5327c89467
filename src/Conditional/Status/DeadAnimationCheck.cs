/*
 * A three-way death check: Failure while alive, Running while the death animation plays, and
 * Success once it has ended, so a Sequence waits on it until the animation finishes. The
 * DeadAnimation and the DeadAction are both fetched under the same label in Init.
 */
using UnityEngine;
using ARPG.BehaviourTree;
using ARPG;

namespace Conditional.Status
{

    /// <summary>
    /// 死亡アニメーションチェッカー
    /// </summary>
    public class DeadAnimationCheck : StatusCheckerBase
    {
        /// <summary>
        /// チェック用の状態
        /// </summary>
        public DeadAnimation deadAnimation { get; private set; }
        public DeadAction deadAction { get; private set; }

        /// <summary>
        /// このチェッカーの説明を返す
        /// </summary>
        public override string explain { get { return "死亡アニメ再生中にR, 死亡してないとF, アニメ終了でS"; } }

        /// <summary>
        /// 初期化を通知
        /// </summary>
        public override void Init()
        {
            deadAnimation = paramsControler.GetObject<DeadAnimation>(data.label);
            deadAction = paramsControler.GetObject<DeadAction>(data.label); 
        }

        /// <summary>
        /// 状態チェック
        /// </summary>
        /// <returns>チェックの結果</returns>
        public override TypeStatus OnUpdate()
        {
            if (deadAnimation == null) return TypeStatus.Failure;
            if (deadAction == null) return TypeStatus.Failure;

            // A missing component of either kind also yields Failure above, the same as being
            // alive.
            if (!deadAction.isDied)
            {
                return TypeStatus.Failure;
            }

            if (deadAnimation != null && deadAnimation.actionEnd)
            {
                return TypeStatus.Success;
            }
            return TypeStatus.Running;
        }
    }
}
