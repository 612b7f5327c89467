/*
 * Integration test. After one second it holds the input axis fully right, then waits another
 * second. It passes if the player's base-layer state is "walk", otherwise fails, and then releases
 * the axis.
 */
using UnityEngine;
using System.Collections;

// 输入しただけのアニメーション確している
public class TI_MoveAnim : MonoBehaviour
{
	public PlayerControler playerControler;

	void Start()
	{
		StartCoroutine(this._ExecCoroutine_Test());
	}

	private IEnumerator _ExecCoroutine_Test()
	{
		InputManager input = Finder.GetManager<InputManager>();
		Animator animator = this.playerControler.GetComponent<Animator>();

		yield return new WaitForSeconds (1f);

		input.binder.bindAxis = true;
		input.binder.axis = 1f * Vector2.right;

		yield return new WaitForSeconds (1f);
		
		if (animator.GetCurrentAnimatorStateInfo (0).IsName ("walk")){
			IntegrationTest.Pass (this.gameObject);
		}else {
			IntegrationTest.Fail (this.gameObject);
		}

		input.binder.bindAxis = false;
	}
}
