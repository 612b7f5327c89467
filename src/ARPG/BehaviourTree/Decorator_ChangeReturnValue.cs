/*
 * Passes the child's status through unchanged, except that one chosen status, fromType, is
 * replaced by toType. For example, fromType Running with toType Failure makes a child that is
 * still running count as failed, while Success and Failure pass as they are.
 */
using UnityEngine;
using System;

namespace ARPG.BehaviourTree
{
    public class Decorator_ChangeReturnValue : Decorator
    {
        public enum TypeReturn
        {
            Success,    // 成功
            Failure,    // 失敗
            Running,    // 様子
        }

        [Serializable]
        public struct Data
        {
            public TypeStatus fromType; // 変換前の型
            public TypeStatus toType;   // 変換後の型
        }
        public Data data;

        /// <summary>
        /// オーバーライド用
        /// </summary>
        /// <param name="inChildStatus">子から受け取った実行結果</param>
        /// <returns>処理後の実行状態</returns>
        protected override TypeStatus _OnUpdate(TypeStatus inChildStatus)
        {
            if (inChildStatus == data.fromType)
            {
                return data.toType;
            }

            return inChildStatus;
        }
    }
}
