/*
 * A selector that tries children from left to right, by their editor x position, until one returns
 * Success or Running, then resets the ones after it. Each update starts again at the first child.
 * A GameObject is passed along the tried children through argGameObject and retGameObject.
 */
using UnityEngine;
using ARPG;
namespace ARPG.BehaviourTree
{
    public class Selector_From1 : Composite
    {
        public Data data;
        [System.Serializable]
        public struct Data
        {
        }

        int _indexCurrent;
        protected override void OnInitialize()
        {
            children.Sort((nodeA, nodeB) =>
            {
                // Scaling by 1000 before truncating to int keeps the order for x gaps of 0.001 or
                // more; children closer than that compare as equal.
                return (int)((nodeA.dataGUI.rect.x - nodeB.dataGUI.rect.x) * 1000.0f);
            });
        }

        protected override void OnSetReady()
        {                       
        }

        protected override TypeStatus OnUpdate()
        {
            var ret = TypeStatus.Failure;

            for (int i = 0; i < children.Count; i++)
            {
                Node childNode = children[i];
                childNode.argGameObject = argGameObject_Comp;
                childNode.retGameObject = null;

                if (ret == TypeStatus.Failure)
                {
                    var retStatus = childNode.Update();
                    // Each tried child's output becomes the next child's input, so a failing child
                    // can still hand a GameObject to the next one.
                    argGameObject_Comp = childNode.retGameObject;
                    if (retStatus == TypeStatus.Running)
                    {
                        ret = TypeStatus.Running;
                    }
                    else if (retStatus == TypeStatus.Success)
                    {
                        ret = TypeStatus.Success;
                    }
                }
                else
                {
                    // Children after the deciding one are not run but put back into the ready
                    // state.
                    childNode.SetReady(true);
                }
            }
            retGameObject = argGameObject_Comp;
            argGameObject_Comp = null;
            return ret;
        }

        public override string GetDispText()
        {
            return base.GetDispText();
        }
    }
}
