/*
 * Copies JumpAction.isJumping into the Animator's "jump" bool every frame; both components are
 * required and fetched in Awake.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(JumpAction))]
public class JumpAnimation : MonoBehaviour
{
	public JumpAction jumpAction { get; private set; }
	public Animator animator{ get; private set; }

	void Awake()
	{
		this.animator = this.GetComponent<Animator>();
		this.jumpAction = this.GetComponent<JumpAction>();
	}
	
	void Update()
	{
		animator.SetBool("jump", jumpAction.isJumping);
	}
}
