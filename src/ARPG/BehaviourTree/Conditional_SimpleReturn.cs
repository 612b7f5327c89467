/*
 * Returns the status set in data.typeStatus on every update without reading anything. For example,
 * Running holds a Sequence on this child.
 */
using System;
using UnityEngine;

namespace ARPG.BehaviourTree
{
    public class Conditional_SimpleReturn : Conditional
    {
        [Serializable]
        public struct Data
        {
            public TypeStatus typeStatus;   //!< 返したい値
        }

        public Data data;

        protected override TypeStatus OnUpdate()
        {
            return data.typeStatus;
        }
    }
}
