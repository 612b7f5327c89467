using UnityEngine;

namespace ARPG.BehaviourTree
{
    /// <summary>
    /// ビヘイビアツリー用のパラメータ
    /// A label the tree does not know is looked up in the current stage's parameters.
    /// Writes stay in the tree.
    /// </summary>
    public class BT_ParamsControler : ParamsControler_Base
    {
        public void Start(Root inRoot)
        {
            CreateDict();
        }

        protected override T GetObjectUnknownLabel<T>(string inLabel)
        {
            var root = GameObject.FindGameObjectWithTag("Root");
            var stage = (root == null) ? null : root.GetComponent<Stage>();
            if (stage == null)
            {
                return default(T);
            }
            return stage.paramsControler.GetObject<T>(inLabel);
        }
    }
}
