/*
 * Succeeds when two blackboard objects lie within a blackboard range. The distance is measured as
 * a 2D distance or as the gap along x or y. All three entries are read from the tree on every
 * update, so changes are seen immediately.
 */
using System;
using UnityEngine;

namespace ARPG.BehaviourTree
{
    /// <summary>
    /// オブジェクト間の距離をとるやつ
    /// </summary>
    public class Conditional_ObjectDistance : Conditional
    {
        /// <summary>
        /// どんな距離をみるか
        /// </summary>
        public enum TypeDist
        {
            Coorde, //座標
            X,      //X座標
            Y,      //Y座標
        }
        /// <summary>
        /// 調査
        /// </summary>
        [Serializable]
        public struct Data
        {
            public TypeDist typeDist;   //!<　どんな長さをしたいか
            public string labelObjectA; //!< 探索オブジェクトラベル
            public string labelObjectB; //!< 対象オブジェクトラベル
            public string labelRange;   //!< 半径ラベル
        }
        //オブジェクト間を調査するノード
        public Data data;   //!< データ

        GameObject _objectA;     //!< 探索オブジェクト
        GameObject _objectB;     //!< 対象オブジェクト
        float _range=0;                    //!< 半径
        float _resultDistance = 0;         //!< 計測結果 

        protected override void OnSetReady()
        {
            base.OnSetReady();
        }

        /// <summary>
        /// 更新
        /// オーバーライド用
        /// </summary>
        /// <returns>処理の結果</returns>
        protected override TypeStatus OnUpdate()
        {
            base.OnUpdate();
            if (tree.GetBT_Object(data.labelObjectA) == null)
            {
                Debug.Log("No BT Object");
            }
            // それぞれ取得
            _objectA = (tree.GetBT_Object(data.labelObjectA).obj as Component).gameObject;
            _objectB = (tree.GetBT_Object(data.labelObjectB).obj as Component).gameObject;
            // Unboxing needs a boxed float; a boxed int in this entry throws InvalidCastException.
            _range = (float)tree.GetBT_Object(data.labelRange).obj;
            

            // どのような長さかでやり方が変わる
            switch(data.typeDist)
            {
                case TypeDist.Coorde://座標を見る場合
                    // With A at (0,0) and B at (3,4), Coorde gives 5, X gives 3 and Y gives 4, so
                    // with a range of 4 only X and Y succeed. z is ignored in every mode.
                    _resultDistance = Vector2.Distance(_objectA.transform.position, _objectB.transform.position);
                    break;
                case TypeDist.X:     //X座標ベクトルを見る場合
                    _resultDistance = Mathf.Abs( _objectA.transform.position.x- _objectB.transform.position.x);
                    break;
                case TypeDist.Y:     //Y座標ベクトルを見る場合
                    _resultDistance = Mathf.Abs(_objectA.transform.position.y - _objectB.transform.position.y);
                    break;
            }
           
            // The range is inclusive, so a distance equal to it succeeds.
            if (_resultDistance<=_range)
            {
                return TypeStatus.Success;
            }

            return TypeStatus.Failure;
        }
    }
}
