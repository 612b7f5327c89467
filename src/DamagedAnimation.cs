/*
 * Drives the Animator's "damaged" bool each frame from DamagedAction, KnockBackAction and
 * BindedAction. Knock-back forces the flag on even without damage. A bind forces it off over both.
 * The result is kept in damagedState and written to the animator. KnockBackAction and BindedAction
 * are optional and skipped when absent.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(DamagedAction))]
public class DamagedAnimation : MonoBehaviour
{
	public DamagedAction damagedAction { get; private set; }
	public KnockBackAction knockBackAction { get; private set; }
	public Animator animator{ get; private set; }
	public bool damagedState{ get; private set; }
	public BindedAction bindedAction{ get; private set; }
	

	// --------------------------------
	//  unity events
	// --------------------------------

	void Awake()
	{
		this.animator = this.GetComponent<Animator>();
		this.damagedAction = this.GetComponent<DamagedAction>();
		this.knockBackAction = this.GetComponent<KnockBackAction>();
		this.bindedAction = this.GetComponent<BindedAction>();
	}

	public void Update()
	{
		bool isDamaged = damagedAction.isDamaged;

		// if damaged and knockback, animation first knockback.
		if (knockBackAction != null && knockBackAction.isKnockBack){
			isDamaged = true;
		}

		// if binded, cancel animation damaged;
		if (bindedAction != null && bindedAction.isBinded){
			// Applied after the knock-back check so the bind wins: knocked back and bound gives
			// false.
			isDamaged = false;
		}
		this.damagedState = isDamaged;	

		this._PlayAnim(this.damagedState);
	}

	private void _PlayAnim(bool state)
	{
		animator.SetBool("damaged", state);
	}
}
