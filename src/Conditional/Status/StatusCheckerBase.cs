/*
 * Base for the per-type checkers used by Conditional_Status. Awake binds the checker to its node,
 * Init resolves blackboard entries, and OnUpdate returns the status on each tick, in that order.
 * The defaults do nothing, return Failure and give an empty explanation.
 */
using UnityEngine;
using ARPG.BehaviourTree;

namespace Conditional.Status
{
    /// <summary>
    /// オブジェクトのステータスチェックを行う
    /// このクラスを継承して色々なチェックを入れれる
    /// </summary>
    public class StatusCheckerBase
    {
        public BT_ParamsControler paramsControler { get; private set; }     //!<　BlackBoardの情報にアクセスする

        public Conditional_Status.Data data { get; private set; }           //!< ステータスの情報を持ったデータ
        public Conditional_Status parent { get; private set; }              //!<　このチェッカーを呼び出した親クラス

        /// <summary>
        /// 親情報をセットしておく
        /// </summary>
        public void Awake(Conditional_Status inParent)
        {
            paramsControler = inParent.paramsControler;
            // Data is a struct, so this is a copy taken at Awake; later edits to the node's data
            // are not seen by the checker.
            data = inParent.data;
            parent = inParent;
        }

        /// <summary>
        /// このチェッカーの説明を返す
        /// </summary>
        public virtual string explain { get { return string.Empty; } }

        /// <summary>
        /// 初期化を通知
        /// </summary>
        public virtual void Init()
        { }

        /// <summary>
        /// チェック
        /// </summary>
        /// <returns>チェックの結果</returns>
        public virtual TypeStatus OnUpdate()
        {
            return TypeStatus.Failure;
        }
    }
}
