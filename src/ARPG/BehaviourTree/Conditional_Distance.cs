/*
 * Compares the 2D distance between two blackboard GameObjects with a blackboard float threshold.
 * It succeeds at or above the threshold (EqMore) or at or below it (EqLess). All three values are
 * read only in OnStart.
 */
using UnityEngine;
using System;

namespace ARPG.BehaviourTree
{
    /// <summary>
    /// 範囲指定ノード
    /// 
    /// 一定の範囲内であれば成功
    /// または
    /// 一定の範囲外であれば成功
    /// </summary>
    public class Conditional_Distance : Conditional
    {
        /// <summary>
        /// 値のタイプ
        /// </summary>
        public enum ValueType
        {
            EqMore, //!< 等しいもしくは大きいならば成功
            EqLess, //!< 等しいもしくは小さいならば成功
        }

        [Serializable]
        public struct Data
        {
            public string labelA;       //!< 計測ポイントA
            public string labelB;       //!< 計測ポイントB
            public string distanceLabel;//!<　目的の距離を取得する
            public ValueType valueType; //!< 値のタイプ
        }
        public Data data;

        GameObject _A;                //!< 範囲起点
        GameObject _B;                //!< 計測対象
        float _distanceTarget;        //!< 目的の距離
        float _distanceNow;           //!< 現在の距離

        protected override void OnStart()
        {
            _A = paramsControler.GetObject<GameObject>(data.labelA);
            _B = paramsControler.GetObject<GameObject>(data.labelB);
            _distanceTarget = paramsControler.GetObject<float>(data.distanceLabel);
        }

        protected override TypeStatus OnUpdate()
        {
            if (_A == null | _B == null)
            { return TypeStatus.Failure; }

            // Vector2.Distance drops z, so objects at (0,0,0) and (3,4,9) are 5 apart. With a
            // target of 5, both EqMore and EqLess succeed, since equality counts for either.
            _distanceNow = Vector2.Distance(_A.transform.position, _B.transform.position);

            switch (data.valueType)
            {
                case ValueType.EqMore:
                    if (_distanceNow >= _distanceTarget)
                        return TypeStatus.Success;
                    break;
                case ValueType.EqLess:
                    if (_distanceNow <= _distanceTarget)
                        return TypeStatus.Success;
                    break;
            }

            // Also reached for a ValueType outside the two cases.
            return TypeStatus.Failure;
        }

    }
}
