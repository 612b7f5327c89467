/*
 * Checks the state playing on layer 0 of a blackboard Animator, which is fetched once in OnStart.
 * Depending on checkType, it tests either whether that state is the named one, or whether the
 * named state has finished a full pass.
 */
using UnityEngine;
using System;

namespace ARPG.BehaviourTree
{
    public class Conditional_AnimationName : Conditional
    {
        public enum CheckType
        {
            ChangeState, // ステートの座標で
            TimeOver, // ステート終了で
        }

        [Serializable]
        public struct Data
        {
            public string label;
            public string animName;
            public CheckType checkType;
        }
        public Data data;

        Animator _animator;

        protected override void OnStart()
        {
            _animator = paramsControler.GetObject<Animator>(data.label);
        }

        protected override TypeStatus OnUpdate()
        {
            switch (data.checkType)//状態を切り替える場合
            {
                case CheckType.ChangeState:
                    // Only the current state of layer 0 is read; other layers are never checked.
                    if (_animator.GetCurrentAnimatorStateInfo(0).IsName(data.animName))
                    {
                        return TypeStatus.Success;
                    }
                    return TypeStatus.Failure;
                case CheckType.TimeOver://状態の効率が終わったら
                    // normalizedTime counts loops in its integer part, so for a looping state this
                    // stays true after the first pass, for example 1.3 during the second loop.
                    if (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
                    {
                        if (_animator.GetCurrentAnimatorStateInfo(0).IsName(data.animName))
                            return TypeStatus.Success;
                    }
                    return TypeStatus.Failure;
            }
            return TypeStatus.Failure;
        }
    }
}
