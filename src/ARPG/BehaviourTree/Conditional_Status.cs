/*
 * Hands the check to a StatusCheckerBase subclass that CheckerFactory picks from data.checkType.
 * OnStart builds the checker, the factory's Awake binds it to this node, and Init then resolves
 * its blackboard entries. Every update returns the checker's result.
 */
using System;
using UnityEngine;
using Conditional.Status;

namespace ARPG.BehaviourTree
{
    /// <summary>
    /// BlackBoard上に存在する指定ラベルのオブジェクトのステータスを返す
    /// 機殻が欲しい状態を追加する場合はCheckTypeをステータスチェッカークラスの作り
    /// CheckerFactoryに作成したチェッカーを追加する
    /// </summary>
    public class Conditional_Status : Conditional
    {
        [Serializable]
        public struct Data
        {
            public string label;    //!< チェックしたいオブジェクトのラベル
            public CheckType checkType; //!< どんなステータスをチェックするかのデータ
        }
        public Data data;

        StatusCheckerBase statusChecker;    //!< チェッカーのインスタンス

        /// <summary>
        /// 初期化を通知
        /// </summary>
        protected override void OnStart()
        {
            // Each start builds a fresh checker, so state kept inside a checker does not carry
            // over from an earlier start.
            statusChecker = CheckerFactory.CreateStatusChecker(this);
            statusChecker.Init();
        }

        /// <summary>
        /// 状態チェック
        /// </summary>
        /// <returns>チェックの結果</returns>
        protected override TypeStatus OnUpdate()
        {
            return statusChecker.OnUpdate();
        }
    }
}
