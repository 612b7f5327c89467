/*
 * Copies GroundChecker.isFoothold into the Animator's "isFoothold" bool every frame, so the ground
 * state can drive transitions. Both components are required on the same object and fetched once in
 * Awake.
 */
using UnityEngine;

namespace ARPG.AnimationSupport
{
	[RequireComponent(typeof(GroundChecker))]
	[RequireComponent(typeof(Animator))]
	public class GroundProperty : MonoBehaviour
	{
		public Animator animator { get; private set; }
		public GroundChecker groundChecker { get; private set; }

		// --------------------------------
		//  unity events
		// --------------------------------

		private void Awake()
		{
			this.animator = this.GetComponent<Animator>();
			this.groundChecker = this.GetComponent<GroundChecker>();
		}

		private void Update()
		{
			// 地面に着いている状況をアニメーションに反映する
			this.animator.SetBool("isFoothold", this.groundChecker.isFoothold);
		}
	}
}
