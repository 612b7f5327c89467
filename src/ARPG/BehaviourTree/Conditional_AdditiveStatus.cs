/*
 * Succeeds while the blackboard AttackTarget found under data.label reports the status name in
 * data.statusName, and fails otherwise. The target is looked up once in OnStart and then queried
 * on every update.
 */
using UnityEngine;
using System;

namespace ARPG.BehaviourTree
{
    /// <summary>
    /// 付与されているか
    /// </summary>
    public class Conditional_AdditiveStatus : Conditional
    {
        [Serializable]
        public struct Data
        {
            public string label;
            public string statusName;
        }
        public Data data;

        public AttackTarget attackTarget { get; private set; } //!<　攻撃対象

        /// <summary>
        /// 初期化
        /// オーバーライド用
        /// </summary>
        protected override void OnStart()
        {
            // Looked up once per start; a missing entry leaves attackTarget null, which OnUpdate
            // turns into Failure.
            attackTarget = paramsControler.GetObject<AttackTarget>(data.label);
        }

        /// <summary>
        /// 更新
        /// オーバーライド用
        /// </summary>
        /// <returns>処理の結果</returns>
        protected override TypeStatus OnUpdate()
        {
            if (attackTarget == null) return TypeStatus.Failure;

            if(attackTarget.HasStatusName(data.statusName))
            {
                return TypeStatus.Success;
            }

            return TypeStatus.Failure;
        }
    }
}
