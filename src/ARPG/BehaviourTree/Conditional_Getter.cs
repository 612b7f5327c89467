/*
 * Publishes a GameObject through retGameObject for the parent composite, which Sequence and
 * Selector_From1 pass on as the next child's argGameObject. The only mode reads the blackboard
 * DamagedAction on each update. While it is damaged, the node outputs the GameObject of its
 * attackTarget.
 */
using System;
using UnityEngine;
namespace ARPG.BehaviourTree
{
    /// <summary>
    /// BTパラメーターにオブジェクトを返す
    /// </summary>
    public class Conditional_Getter : Conditional
    {
        /// <summary>
        /// データ取得のタイプ
        /// </summary>
        public enum GetDataType
        {
            DamagedCollision, //!< ダメージを与えた弾
        }

        [Serializable]
        public struct Data
        {
            public string label;    //!<　戻したい値の名前
            
            public GetDataType getDataType; //!< 取りたいデータのタイプ
                                            //!<　ダメージを与えた弾
        }
        public Data data;


        /// <summary>
        /// 更新
        /// オーバーライド用
        /// </summary>
        /// <returns>処理の結果</returns>
        protected override TypeStatus OnUpdate()
        {
            switch (data.getDataType)
            {
                
                // ダメージ状態からWeaponを
                case GetDataType.DamagedCollision:
                    return _DamagedCollision();
                
            }

            return TypeStatus.Failure;
        }

        /// <summary>
        /// ダメージを与えた衝突判定を返す
        /// </summary>
        /// <returns>処理の結果</returns>
        TypeStatus _DamagedCollision()
        {
            // Fetched on each update rather than in OnStart, so a replaced blackboard entry is
            // picked up immediately.
            DamagedAction damagedAction = paramsControler.GetObject<DamagedAction>(data.label);

            if (!damagedAction.isDamaged)
            {
                // On either Failure, retGameObject is left as it is; the composites shown clear it
                // before each child update.
                return TypeStatus.Failure;
            }

            if (damagedAction.attackTarget == null)
            {
                return TypeStatus.Failure;
            }

            retGameObject = damagedAction.attackTarget.gameObject;

            return TypeStatus.Success;
        }
    }
}
