/*
 * Mirrors BindedAction.isBinded into the Animator's "bind" bool each frame. It writes only when
 * the two differ, so the parameter changes only when the bind state changes.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(BindedAction))]
public class BindedAnimation : MonoBehaviour
{
	public Animator animator { get; private set; }
	public BindedAction bindedAction { get; private set; }
	public bool bindedState { get; private set; }

	// --------------------------------
	//  unity events
	// --------------------------------

	void Awake()
	{
		this.animator = this.GetComponent<Animator>();
		this.bindedAction = this.GetComponent<BindedAction>();
	}

	public void Update()
	{
		if (animator.GetBool("bind") != bindedAction.isBinded) {
			animator.SetBool("bind", bindedAction.isBinded);
		}
	}
}
