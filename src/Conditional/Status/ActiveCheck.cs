/*
 * A status checker that succeeds while a blackboard GameObject is active by its own flag, and
 * fails when it is inactive or missing. The object is resolved once in Init.
 */
using UnityEngine;
using ARPG.BehaviourTree;
using ARPG;

namespace Conditional.Status
{

    /// <summary>
    /// active調査チェッカー
    /// </summary>
    public class ActiveCheck : StatusCheckerBase
    {
        /// <summary>
        /// チェック用オブジェクト
        /// </summary>
        public GameObject targetObject { get; private set; }

        /// <summary>
        /// このチェッカーの説明を返す
        /// </summary>
        public override string explain { get { return "そのGameObjectがActiveだったらtrue"; } }

        /// <summary>
        /// 初期化を通知
        /// </summary>
        public override void Init()
        {
            targetObject = paramsControler.GetGameObject(data.label);
        }

        /// <summary>
        /// 状態チェック
        /// </summary>
        /// <returns>チェックの結果</returns>
        public override TypeStatus OnUpdate()
        {
            if (targetObject == null) return TypeStatus.Failure;

            // activeSelf ignores parents, so a child whose parent is inactive still counts as
            // active here.
            if (targetObject.activeSelf)
            {
                return TypeStatus.Success;
            }

            return TypeStatus.Failure;
        }
    }
}
