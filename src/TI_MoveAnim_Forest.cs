/*
 * Integration test. Once the player is on ground, it holds the input axis right. After three
 * frames it checks on every frame for three seconds that the base layer is in "walk" and reports
 * Fail on any frame that is not.
 */
using UnityEngine;
using System.Collections;

public class TI_MoveAnim_Forest : MonoBehaviour
{
	public PlayerControler playerControler;

	void Start()
	{
		StartCoroutine (this._ExecCoroutine_Test ());
	}

	private IEnumerator _ExecCoroutine_Test()
	{
		InputManager input = Finder.GetManager<InputManager> ();
		Animator animator = this.playerControler.GetComponent<Animator> ();

		while (this.playerControler.GetComponent<GroundChecker> ().isGround == false){
			yield return null;
		}

		input.binder.bindAxis = true;
		input.binder.axis = 1f * Vector2.right;

		float timer = 0;
		// Three frames pass before checking, so the animator can leave its current state first.
		yield return null;
		yield return null;
		yield return null;

		while (timer < 3f){
			timer += Time.deltaTime;

			if (animator.GetCurrentAnimatorStateInfo (0).IsName ("walk") == false) {
				IntegrationTest.Fail (this.gameObject);
			}
			yield return null;
		}

		input.binder.bindAxis = false;
		IntegrationTest.Pass (this.gameObject);
	}
}
