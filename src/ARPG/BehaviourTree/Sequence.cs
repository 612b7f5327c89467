/*
 * Runs children from left to right, by editor x position, moving on while they succeed, failing on
 * the first Failure and pausing on Running. _indexCurrent keeps the position across updates, so a
 * Running child is resumed next time, and OnSetReady rewinds it to 0. A GameObject passes from
 * each child's retGameObject to the next child's argGameObject and is exposed through
 * retGameObject when the sequence finishes.
 */
using UnityEngine;
using System.Linq;
using System;
namespace ARPG.BehaviourTree
{
    public class Sequence : Composite
    {
        [Serializable]
        public struct Data
        {
            public int power;
            public string nameAnime;
            public bool isHiddenChildren;
            [TextArea]
            public string message;
        }
        public Data data;


        /// <summary>
        /// Index of the child to run next, kept between 0 and children.Count - 1 while running.
        /// </summary>
        int _indexCurrent;

        public override bool isHiddenChildren
        {
            get
            {
                return data.isHiddenChildren;
            }
        }

        public override bool isValid
        {
            get
            {
                // A sequence with no children is reported as invalid, and OnUpdate would fail at
                // once for it.
                return children.Count > 0;
            }
        }

        public override string GetDispText()
        {
            string strResult = base.GetDispText();
            strResult += "power: " + data.power + "\n";
            strResult += "nameAnime: " + data.nameAnime + "\n";

            return strResult;
        }

        protected override void OnInitialize()
        {
            children.Sort((nodeA, nodeB) =>
            {
                return (int)((nodeA.dataGUI.rect.x - nodeB.dataGUI.rect.x) * 1000.0f);
            });
        }

        protected override TypeStatus OnUpdate()
        {
            if (_indexCurrent < 0) { return TypeStatus.Failure; }  // 異常
            if (_indexCurrent >= children.Count) { return TypeStatus.Failure; }  // おそらく来ない

            const int MaxLoopCount = 100;  // 子ノードの状態結果によって、本来Update内で完了してほしいもの(SubActionなど)を抜けさせない為に
            // Each Success moves on one child within the same update, so more than 100 children
            // succeeding in a row in one update reaches the exception below.
            for (int i = 0; i < MaxLoopCount; i++) // 繰り返し実行するフラグ(次の子)が立っている限りずっと実行してしまう。
            {
                Node nodeChild = children[_indexCurrent];
                nodeChild.argGameObject = argGameObject_Comp;
                nodeChild.retGameObject = null;

                TypeStatus statusUpdate = nodeChild.Update();
                argGameObject_Comp = nodeChild.retGameObject;

                if (statusUpdate == TypeStatus.Running)
                {
                    // argGameObject_Comp is kept on Running, so the resumed child receives the
                    // same input on the next update.
                    return TypeStatus.Running;
                }
                else if (statusUpdate == TypeStatus.Failure)
                {
                    retGameObject = argGameObject_Comp;
                    argGameObject_Comp = null;
                    return TypeStatus.Failure;
                }
                else if (_indexCurrent + 1 < children.Count)  // OK
                {
                    _indexCurrent++;
                }
                else  
                {
                    retGameObject = argGameObject_Comp;
                    argGameObject_Comp = null;
                    return TypeStatus.Success;
                }
            }
            throw new Exception("子ノードの実行チェックが100回も行われました");
        }

        protected override void OnSetReady()
        {
            _indexCurrent = 0;
        }
    }
}
