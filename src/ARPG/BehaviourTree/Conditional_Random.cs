/*
 * Succeeds with data.value read as a percentage. A value of 25 succeeds when Random.value, which
 * lies between 0 and 1, is at most 0.25, about one update in four; 100 or more always succeeds.
 */
using UnityEngine;
using System;

namespace ARPG.BehaviourTree
{
    public class Conditional_Random : Conditional
    {
        [Serializable]
        public struct Data
        {
            public float value;
        }
        public Data data;

        protected override TypeStatus OnUpdate()
        {
            if (UnityEngine.Random.value <= data.value / 100.0f)//数値はインスペでいれる
            {
                return TypeStatus.Success;
            }
            return TypeStatus.Failure;
        }
    }
}
