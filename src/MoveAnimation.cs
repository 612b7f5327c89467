/*
 * Copies MoveAction.isMoving into the Animator's "move" bool every frame; both components are
 * required and fetched in Awake.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(MoveAction))]
public class MoveAnimation : MonoBehaviour
{
	public MoveAction moveAction { get; private set; }
	public Animator animator{ get; private set; }
	
	void Awake()
	{
		this.animator = this.GetComponent<Animator>();
		this.moveAction = this.GetComponent<MoveAction>();
	}
	
	void Update()
	{
		animator.SetBool("move", moveAction.isMoving);
	}
}
