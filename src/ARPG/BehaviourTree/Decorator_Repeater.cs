/*
 * Keeps its child going by reporting Running until the child has produced a matching status count
 * times, then returns the fixed typeReturn. The counter is reloaded from data.count in OnSetReady.
 */
using UnityEngine;
using System;

namespace ARPG.BehaviourTree
{
    /// <summary>
    /// 繰り返すんだ！
    /// </summary>
    public class Decorator_Repeater : Decorator
    {
        public enum TypeRepeater
        {
            Success,        // 成功したら
            Failure,        // 失敗したら
            AllResult,      // 結果が出たら
        }

        public enum TypeReturn
        {
            Success,        // 返り値は成功
            Failure,        // 返り値は失敗
        }

        [Serializable]
        public struct Data
        {
            public TypeRepeater typeRepeater;
            public int count;
            public TypeReturn typeReturn;
        }
        public Data data;

        int _count;

        protected override void OnSetReady()
        {
            _count = data.count;
        }
        protected override TypeStatus _OnUpdate(TypeStatus inChildStatus)
        {
            bool isMatch = false;

            // AllResult matches every status, including Running.
            if (data.typeRepeater == TypeRepeater.AllResult) isMatch = true;
            if (data.typeRepeater == TypeRepeater.Success && inChildStatus == TypeStatus.Success) isMatch = true;
            if (data.typeRepeater == TypeRepeater.Failure && inChildStatus == TypeStatus.Failure) isMatch = true;

            if (!isMatch)
            {
                // A status that does not match does not use up the count.
                return TypeStatus.Running;	// 一度止めずにやり直しておく
            }

            // With a count of 3 and Success, the child results Success, Failure, Success, Success
            // give Running three times and then typeReturn on the fourth update. A count of 1 or
            // less ends on the first match.
            _count = Mathf.Max(0, _count - 1);

            if (_count > 0)
            {
                return TypeStatus.Running; // 一度止めずにやり直しておく
            }

            return data.typeReturn == TypeReturn.Success ? TypeStatus.Success : TypeStatus.Failure;
        }
    }
}
