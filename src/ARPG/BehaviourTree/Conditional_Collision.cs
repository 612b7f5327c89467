/*
 * Succeeds while two blackboard colliders touch. Options can refuse success while the player is
 * dead or the target is knocked back, and can give one extra Success after contact ends. OnStart
 * resolves the colliders and, from the target collider, the knockback component and the player
 * manager; OnUpdate reads them on each tick. _oneSucceeded carries the last contact across
 * updates.
 */
using System;
using UnityEngine;
namespace ARPG.BehaviourTree
{
    public class Conditional_Collision : Conditional
    {
        [Serializable]
        public struct Data
        {
            public string ownCollisionLabel;    //!< 所有者の衝突判定
            public string targetCollisionLabel; //!< 対象の衝突判定
            public bool immediately;            //!< 接触が終わったら失敗にするかどうか
            public bool isEnablePlayerDead;     //!< プレイヤーが死んでる時に成功に出来るかどうか
            public bool isEnableKnockback;      //!< ノックバックされている時に成功に出来るかどうか
        }
        public Data data;

        Collider2D _nodeCollider2D = null;
        Collider2D _targetCollider2D = null;
        /// <summary>
        /// Set on each touching Success and used up by the first update without contact when
        /// immediately is false.
        /// </summary>
        bool _oneSucceeded = false;

        bool _checkPlayerBody = false;
        PlayerManager _playerManager = null;

        KnockBackAction _knockBackAction = null;


        protected override void OnSetReady()
        {
            // Reset only when the previous result equals the enum's default value; otherwise a
            // pending grace Success survives the reset.
            if (prevTypeStatusResult == default(TypeStatus))
            {
                _oneSucceeded = false;
            }
        }
        protected override void OnStart()
        {
            _nodeCollider2D = paramsControler.GetObject<Collider2D>(data.ownCollisionLabel);
            _targetCollider2D = paramsControler.GetObject<Collider2D>(data.targetCollisionLabel);
            // With no target collider OnUpdate fails, so nothing more is looked up.
            if (_targetCollider2D == null) return;

            // The player's death matters only when the target is on the PlayerBody layer.
            _checkPlayerBody = _targetCollider2D.gameObject.layer == LayerMask.NameToLayer("PlayerBody");

            _knockBackAction = Finder.SearchOwner<KnockBackAction>(_targetCollider2D);

            _playerManager = Finder.GetManager<PlayerManager>();
        }

        protected override TypeStatus OnUpdate()
        {
            if (_nodeCollider2D == null || _targetCollider2D == null) return TypeStatus.Failure;

            if (_nodeCollider2D.IsTouching(_targetCollider2D))
            {

                if(_checkPlayerBody )
                {
                    if(!data.isEnablePlayerDead && _playerManager.isDied)
                    {
                        return TypeStatus.Failure;
                    }
                }

                if (_knockBackAction != null && !data.isEnableKnockback && _knockBackAction.isKnockBack)
                {
                    return TypeStatus.Failure;
                }


                _oneSucceeded = true;
                return TypeStatus.Success;
            }
            else
            {
                // Grace step: touching on updates 1 to 3 gives Success each time. Update 4 without
                // contact gives Success once more and clears the flag, and update 5 gives Failure.
                if (!data.immediately && _oneSucceeded)
                {
                    _oneSucceeded = false;
                    return TypeStatus.Success;
                }

                return TypeStatus.Failure;
            } 
        }
    }
}
