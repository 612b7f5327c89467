/*
 * Succeeds while the blackboard GroundChecker, resolved once in OnStart, reports isFoothold; a
 * missing checker gives Failure.
 */
using System;
using UnityEngine;
using ARPG;

namespace ARPG.BehaviourTree
{
    public class Conditional_GroundChekcer : Conditional
    {
        public enum CheckType
        {
            IsFoothold, //接地しているか
        }

        [Serializable]
        public struct Data
        {
            public string label;
            public CheckType checkType;
        }
        public Data data;

        GroundChecker _groundChecker = null;

        protected override void OnStart()
        {
            // A null result here is handled in OnUpdate rather than at start.
            _groundChecker = paramsControler.GetObject<GroundChecker>(data.label);
        }

        protected override TypeStatus OnUpdate()
        {
            if (_groundChecker == null) return TypeStatus.Failure;

            // Stays false for any CheckType without a case, so such a value always yields Failure.
            bool isSuccess = false;
            switch (data.checkType)
            {
                case CheckType.IsFoothold://接地判定を取れるなら
                    // Read fresh on every update, so the result follows the checker from tick to
                    // tick.
                    isSuccess = _groundChecker.isFoothold;
                    break;
            }

            if (isSuccess)
            {
                return TypeStatus.Success;
            }
            else
            {
                return TypeStatus.Failure;
            }
        }
    }
}
