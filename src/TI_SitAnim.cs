/*
 * Integration test. After one second it holds the input axis straight down, then waits another
 * second. It passes if the player's base-layer state is "sit", otherwise fails, and then releases
 * the axis.
 */
using UnityEngine;
using System.Collections;

// 输入しただけのアニメーション確している
public class TI_SitAnim : MonoBehaviour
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
		input.binder.axis = Vector2.up * -1f;
		
		yield return new WaitForSeconds (1f);
		
		if (animator.GetCurrentAnimatorStateInfo (0).IsName ("sit")){
			IntegrationTest.Pass (this.gameObject);
		}else {
			IntegrationTest.Fail (this.gameObject);
		}
		
		input.binder.bindAxis = false;
	}
}
