/*
 * Writes the Rigidbody2D's vertical velocity into the Animator's "up" float every physics step, so
 * the animator can tell rising (positive) from falling (negative). Both components are required
 * and fetched in Awake.
 */
using UnityEngine;

namespace ARPG.AnimationSupport
{
	[RequireComponent(typeof(Animator))]
	[RequireComponent(typeof(Rigidbody2D))]
	public class SpeedProperty : MonoBehaviour
	{
		private Rigidbody2D _rigidbody2D;
		
		public Animator animator { get; private set; }
		
		// --------------------------------
		//  unity events
		// --------------------------------
		
		private void Awake()
		{
			this.animator = this.GetComponent<Animator>();
			this._rigidbody2D = this.GetComponent<Rigidbody2D>();
		}

		private void FixedUpdate()
		{
			// velocity 的 y 座標をアニメーションに反映する
			this.animator.SetFloat("up", this._rigidbody2D.velocity.y);
		}
	}
}
