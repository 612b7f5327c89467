/*
 * Base for composite nodes, adding a GameObject property that subclasses can use.
 */
using UnityEngine;

namespace ARPG.BehaviourTree
{
    /// <summary>
    /// 複合ノードの基底
    /// </summary>
    public class Composite : NodeChild
    {
        protected GameObject argGameObject_Comp { get; set; }
    }
}
