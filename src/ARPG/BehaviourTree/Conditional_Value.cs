/*
 * Reads or writes a named value in the tree. Set stores targetValue under targetKey and always
 * succeeds; Check succeeds when the stored value equals targetValue. A Set node followed by a
 * Check node with the same key and value therefore succeeds in one pass of a Sequence.
 */
using System;
using UnityEngine;

namespace ARPG.BehaviourTree
{
    /// <summary>
    /// 値系
    /// </summary>
    public class Conditional_Value : Conditional
    {
        /// <summary>
        /// 扱うタイプ
        /// </summary>
        public enum TypeHandle
        {
            Check,      //!<チェック
            Set,        //!<セット
        }

        /// <summary>
        /// 値が設定されているかをチェックする
        /// </summary>
        [Serializable]
        public struct Data
        {
            public TypeHandle typeHandle;   //!< 扱うタイプ
            public string targetKey;        //!<　調査するキー
            public string targetValue;      //!<　設定したい値
            //targetValueとチェックしたい値が等しいならSuccess			
        }
        public Data data;

        /// <summary>
        /// 更新
        /// オーバーライド用
        /// </summary>
        /// <returns>処理の結果</returns>
        protected override TypeStatus OnUpdate()
        {

            switch (data.typeHandle)
            {
                case TypeHandle.Check:
                    return _CheckStatus();
                case TypeHandle.Set:
                    return _SetStatus();
            }
            // Any other TypeHandle falls back to the check.
            return _CheckStatus();
        }

        /// <summary>
        /// ステータスをチェックして返す
        /// </summary>
        /// <returns>処理の結果</returns>
        TypeStatus _CheckStatus()
        {
            // Compared with ==, reading the tree on every call, so a Set elsewhere in the tree
            // takes effect on the next check.
            if (tree.GetBTValue(data.targetKey) == data.targetValue)
            {
                return TypeStatus.Success;
            }
            else
            {
                return TypeStatus.Failure;
            }
        }

        /// <summary>
        /// ステータスを指定して返す
        /// </summary>
        /// <returns>処理の結果</returns>
        TypeStatus _SetStatus()
        {
            tree.SetBTValue(data.targetKey, data.targetValue);
            return TypeStatus.Success;
        }
    }
}
