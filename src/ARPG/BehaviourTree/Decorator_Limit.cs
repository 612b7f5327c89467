/*
 * Counts updates and changes the returned status once the count runs out. Before that, it returns
 * the fixed typeLimitEnd status; after that, it returns typeLimitExection's fixed status or, with
 * AllResult, the child's own. The child's status is used only with AllResult. The counter is
 * loaded from data.count only in OnStart.
 */
using UnityEngine;
using System;

namespace ARPG.BehaviourTree
{
    /// <summary>
    /// 回数を進めて指定完了モードへと移行するデコ
    /// 上から順に
    /// 成功
    /// 失敗
    /// 普通
    /// </summary>
    public class Decorator_Limit : Decorator
    {
        public enum TypeLimitExection
        {
            Success,            // 成功に飛ばす
            Failure,            // 失敗に飛ばす
            AllResult,          // 普通に結果を返す
        }

        public enum TypeLimitEnd
        {
            Success,            // 成功に飛ばす
            Failure,            // 失敗に飛ばす
        }

        [Serializable]
        public struct Data
        {
            public TypeLimitExection typeLimitExection; // 上から判定
            public int count;                           // 回数
            public TypeLimitEnd typeLimitEnd;           // 下から判定
        }
        public Data data;

        int _count;

        protected override void OnStart()
        {
            _count = data.count;
        }

        /// <summary>
        /// オーバーライド用
        /// </summary>
        /// <param name="inChildStatus">子から受け取った実行結果</param>
        /// <returns>処理後の実行状態</returns>
        protected override TypeStatus _OnUpdate(TypeStatus inChildStatus)
        {
            // Floored at 0, so the counter cannot go negative. With a count of 3, updates 1 and 2
            // return typeLimitEnd, and update 3 and every later one take the limit branch. A count
            // of 0 or less reaches the limit on the first update.
            _count = Mathf.Max(0, _count - 1);

            if (_count <= 0)
            {
                switch (data.typeLimitExection)
                {
                    case TypeLimitExection.Success:
                        return TypeStatus.Success;
                    case TypeLimitExection.Failure:
                        return TypeStatus.Failure;
                    case TypeLimitExection.AllResult:
                        return inChildStatus;
                }
            }

            switch (data.typeLimitEnd)
            {
                case TypeLimitEnd.Success:
                    return TypeStatus.Success;
                case TypeLimitEnd.Failure:
                    return TypeStatus.Failure;
            }

            return TypeStatus.Failure;
        }
    }
}
