/*
 * Tests a blackboard HP_Status against a blackboard integer threshold, either as raw HP or as a
 * percentage of maxHP. The direction of the comparison is set by valueType. Both values are
 * resolved once in OnStart.
 */
using UnityEngine;
using System;

namespace ARPG.BehaviourTree
{
    public class Conditional_HP : Conditional
    {
        public enum CheckType
        {
            Rate,   // 割合
            Value,  // 値
        }
        public enum ValueType
        {
            EqMore, // 割合以上
            EqLess, // 割合以下 
        }

        [Serializable]
        public struct Data
        {
            public string targetLabel;
            public string valueLabel;
            public CheckType checkType;
            public ValueType valueType;
        }
        public Data data;

        HP_Status _hpStatus;
        int _targetHp;

        protected override void OnStart()
        {
            _hpStatus = paramsControler.GetObject<HP_Status>(data.targetLabel);
            _targetHp = paramsControler.GetObject<int>(data.valueLabel);
        }

        protected override TypeStatus OnUpdate()
        {
            float hp = _hpStatus.hp;

            if (data.checkType == CheckType.Rate)
                hp = ((float)_hpStatus.hp / (float)_hpStatus.maxHP) * 100;

            bool isSuccess = false;
            switch (data.valueType)
            {
                case ValueType.EqMore: // ターゲットの体力が一定割合以上なら
                    if (hp >= _targetHp)
                        isSuccess = true;
                    break;
                case ValueType.EqLess: // ターゲットの体力が一定割合以下なら
                    if (hp <= _targetHp)
                        isSuccess = true;
                    break;
            }
            if (isSuccess)
                return TypeStatus.Success; // 体力ok

            return TypeStatus.Failure; // 失敗

        }


    }
}
