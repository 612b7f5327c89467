/*
 * Sets an Animator trigger when this object's 2D collider touches another one. collideType chooses
 * whether the collision callback or the trigger callback does this, and touches with an object
 * named "EnemyManager" are ignored. Awake takes the Animator from this object or, if it has none,
 * from the nearest ancestor that has one, so the collider can sit on a child of the animated
 * object.
 */
using UnityEngine;

namespace ARPG.AnimationSupport
{
	//双方がColliderを持っているとき、当たったからアニメーションを変更する時に使う。

	public class ColliderProperty : MonoBehaviour
	{
		public Animator animator { get; private set; }
		public string triggerName;
		public CollideType collideType;		//当たり判定の処理タイプ

		public bool useCollisionEnter
		{
			get {
				return this.collideType == CollideType.CollisionEnter;
			}
		}

		public bool useTriggerEnter
		{
			get {
				return this.collideType == CollideType.TriggerEnter;
			}
		}

		public enum CollideType
		{
			CollisionEnter,		//OnCollisionEnter2Dを使用する
			TriggerEnter,		//OnTriggerEnter2Dを使用する
		}
		
		private void Awake ()
		{
			this.animator = this.GetComponent<Animator> ();
			if (this.animator == null) {
				var parent = this.transform.parent;
				// Stops at the first Animator found. For example, with none on the parent but one
				// on the grandparent, the grandparent's is used.
				while (parent != null && this.animator == null) {
					this.animator = parent.gameObject.GetComponent<Animator> ();
					parent = parent.parent;
				}
			}
		}
		
		//Colliderが当たったら
		private void OnCollisionEnter2D (Collision2D inCollision)
		{
			if (this.useCollisionEnter == false) {
				return;
			}
			
			//敵のEnemyManagerはスルーする
			if (inCollision.gameObject.name == "EnemyManager") {
				return;
			}
			
			//アニメーションを変更
			this.animator.SetTrigger (this.triggerName);
		}
		
		//当たり判定Colliderが当たったら
		private void OnTriggerEnter2D (Collider2D inCollider)
		{
			if (this.useTriggerEnter == false) {
				return;
			}
			
			//敵のEnemyManagerはスルーする
			if (inCollider.gameObject.name == "EnemyManager") {
				return;
			}
			
			//アニメーションを変更
			this.animator.SetTrigger (this.triggerName);
		}
	}
}
