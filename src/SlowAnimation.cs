/*
 * Sets the Animator bool named by propertyName while this object's AttackTarget carries a
 * Slow_Status. Without an AttackTarget the bool stays false.
 */
using UnityEngine;
using ARPG;

public class SlowAnimation : MonoBehaviour
{
	public string propertyName;
	public AttackTarget attackTarget { get; private set; }
	public Animator animator{ get; private set; }

	// --------------------------------
	//  unity events
	// --------------------------------

	void Awake ()
	{
		this.attackTarget = this.GetComponent<AttackTarget> ();
		this.animator = this.GetComponent<Animator> ();
	}

	void Update ()
	{
		bool hasSlowStatus = false;
		if(this.attackTarget != null) {
			hasSlowStatus = (this.attackTarget.GetAdditiveStatus<Slow_Status> () != null);
		}
		animator.SetBool (propertyName, hasSlowStatus);
	}
}
