/*
 * A status checker that succeeds while the blackboard DamagedAction reports isDamaged. While it
 * does, it hands the damaging weapon's GameObject to the parent node's retGameObject. The
 * DamagedAction is resolved once in Init.
 */
using UnityEngine;
using ARPG.BehaviourTree;
using ARPG;

namespace Conditional.Status
{

    /// <summary>
    /// ダメージを受けているかのチェッカー
    /// </summary>
    public class DamagedCheck : StatusCheckerBase
    {
        /// <summary>
        /// チェック用の状態
        /// </summary>
        public DamagedAction damagedAction { get; private set; }

        /// <summary>
        /// このチェッカーの説明を返す
        /// </summary>
        public override string explain { get { return "ダメージを受けている間はtrueになります"; } }

        /// <summary>
        /// 初期化を通知
        /// </summary>
        public override void Init()
        {
            damagedAction = paramsControler.GetObject<DamagedAction>(data.label);
        }

        /// <summary>
        /// 状態チェック
        /// </summary>
        /// <returns>チェックの結果</returns>
        public override TypeStatus OnUpdate()
        {
            if (damagedAction == null) return TypeStatus.Failure;

            if (damagedAction.isDamaged)
            {
                if (damagedAction.weapon != null)
                {
                    parent.retGameObject = damagedAction.weapon.gameObject;
                }
                else
                {
                    // Set to null rather than left alone, so the parent passes on no weapon when
                    // the damage has none.
                    parent.retGameObject = null;
                }
                
                return TypeStatus.Success;
            }

            // On Failure, retGameObject is not touched.
            return TypeStatus.Failure;
        }
    }
}
