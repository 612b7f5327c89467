/*
 * Succeeds when a blackboard collider touches any enabled collider on the EnemyBody layer beneath
 * the object tagged Root. The search runs on every update, so enemies added under Root later are
 * included.
 */
using System;
using UnityEngine;
namespace ARPG.BehaviourTree
{
    /// <summary>
    /// 多数指定した物体と接触で成功
    /// </summary>
    public class Conditional_ManyCollision : Conditional
    {
        [Serializable]
        public struct Data
        {
            public string ownCollisionLabel;    //!< 所有者の衝突判定

            public ManyType manyType;           //!< 指定対象の種類
        }
        public Data data;

        public enum ManyType
        {
            AllEnemy,           //!< 全敵対象
        }

        Collider2D _nodeCollider2D = null;      //!< ノードの衝突判定

        protected override void OnStart()
        {
            _nodeCollider2D = paramsControler.GetObject<Collider2D>(data.ownCollisionLabel);
        }

        protected override TypeStatus OnUpdate()
        {
            GameObject rootObj = GameObject.FindGameObjectWithTag("Root");

            // Passing true includes colliders on inactive children; the enabled check below only
            // filters out disabled components.
            Collider2D[] colliders = rootObj.GetComponentsInChildren<Collider2D>(true);

            foreach (var collider2d in colliders)
            {
                if (!collider2d.enabled) continue;

                if (collider2d.gameObject.layer == LayerMask.NameToLayer("EnemyBody")
                    && Physics2D.IsTouching(_nodeCollider2D, collider2d))
                {
                    // Returns on the first touching enemy; the rest are not examined.
                    return TypeStatus.Success;
                }
            }
            return TypeStatus.Failure;
        }
    }
}
