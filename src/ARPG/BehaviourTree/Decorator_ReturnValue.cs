/*
 * Overrides the child's status with a fixed Success or Failure, or inverts it.
 */
using UnityEngine;
using System;

namespace ARPG.BehaviourTree
{
    public class Decorator_ReturnValue : Decorator
    {
        public enum TypeReturn
        {
            Success,    // 成功
            Failure,    // 失敗
            Invert,     // 反転
        }

        [Serializable]
        public struct Data
        {
            public TypeReturn typeReturn;    // どう返すとか
        }
        public Data data = new Data();

        /// <summary>
        /// オーバーライド用
        /// </summary>
        /// <param name="inChildStatus">子から受け取った実行結果</param>
        /// <returns>処理後の実行状態</returns>
        protected override TypeStatus _OnUpdate(TypeStatus inChildStatus)
        {
            switch(data.typeReturn)
            {
                case TypeReturn.Success: // 成功を
                    // The fixed modes ignore the child's status entirely, including Running.
                    return TypeStatus.Success;

                case TypeReturn.Failure: // 失敗を
                    return TypeStatus.Failure;

                default:
                    // Invert maps only Success to Failure; Failure and Running both become
                    // Success, so a running child reads as succeeded.
                    return inChildStatus == TypeStatus.Success ? TypeStatus.Failure : TypeStatus.Success;
            }
        }
    }
}
