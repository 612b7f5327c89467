/*
 * Compares a numeric blackboard value with the constant data.value. The entry is read as an int or
 * a float according to kind, and tested for equal, greater or less. It is read on every update, so
 * changes show up at once.
 */
using UnityEngine;
using System;

namespace ARPG.BehaviourTree
{
    /// <summary>
    /// 数値の比較
    /// </summary>
    public class Conditional_NumericLabelCheck : Conditional
    {
        /// <summary>
        /// どう対象を見るか
        /// </summary>
        public enum Check
        {
            Equal,      // 等しい
            Greater,    // 大きい
            Less,       // 小さい
        }

        /// <summary>
        /// 種類
        /// </summary>
        public enum Kind
        {
            Int,        // Key側が整数で比較
            Float,      // Key側が浮動小数で比較
        }

        [Serializable]
        public struct Data
        {
            public string label;        //!< 確認する値のラベル
            public Check check;         //!< どう確認するか
            public Kind kind;           //!< どんな値か
            public float value;         //!< 今回比較する値
        }
        public Data data;

        protected override TypeStatus OnUpdate()
        {
            // Both stay 0 for a Kind without a case, so such a node compares 0 with 0.
            float info = 0;
            float value = 0;
            switch (data.kind)
            {
                case Kind.Int://整数なら
                    // The int is widened to float, so an entry of 7 with Greater and a value of
                    // 6.5 succeeds.
                    info = paramsControler.GetObject<int>(data.label);
                    value = data.value;
                    break;
                case Kind.Float://浮動小数なら
                    info = paramsControler.GetObject<float>(data.label);
                    value = data.value;
                    break;

            }

            switch (data.check)
            {
                case Check.Equal:
                    // This is an exact float comparison, so a Float entry reached by arithmetic
                    // may miss a value that looks equal. Int entries compare exactly for
                    // magnitudes up to 2^24.
                    if (info == value)
                    {
                        return TypeStatus.Success;
                    }
                    else
                    {
                        return TypeStatus.Failure;
                    }

                case Check.Greater:
                    // The comparison is strict: with a value of 5, an entry of 5 fails both
                    // Greater and Less and succeeds only with Equal.
                    if (info > value)
                    {
                        return TypeStatus.Success;
                    }
                    else
                    {
                        return TypeStatus.Failure;
                    }

                case Check.Less:
                    if (info < value)
                    {
                        return TypeStatus.Success;
                    }
                    else
                    {
                        return TypeStatus.Failure;
                    }
            }

            return TypeStatus.Failure;
        }
    }
}
