/*
 * Succeeds when the incoming argGameObject carries a Label component whose labelName equals
 * data.labelName. The parent composite supplies argGameObject from the previous sibling's
 * retGameObject.
 */
using UnityEngine;
using System;

namespace ARPG.BehaviourTree
{
    public class Conditional_Label : Conditional
    {
        [Serializable]
        public struct Data
        {
            public string labelName;
        }
        public Data data;

        protected override TypeStatus OnUpdate()
        {
            if (argGameObject == null)
            {
                return TypeStatus.Failure;
            }

            TypeStatus retStatus = TypeStatus.Failure;

            Label[] labels = argGameObject.GetComponents<Label>();

            // Every Label is scanned; one match is enough, and duplicates make no difference.
            foreach(var label in labels)
            {
                if(label.labelName == data.labelName)
                {
                    retStatus = TypeStatus.Success;
                }
            }

            return retStatus;
        }
    }
}
