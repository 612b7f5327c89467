/*
 * Integration test checking that a dead player ignores input. After landing, the weaponOwner
 * slides in until DamageManager reports a damage update. One frame later the player must be dead
 * and in the "dead" animator state. Then, in half-second phases, right input must move the player
 * less than 0.5 units, and down input, Attack and Jump must not lead to sitting, a swing or a
 * jump.
 */
using UnityEngine;
using System.Collections;

public class TI_Dead : MonoBehaviour {
	public WeaponOwner	weaponOwner;
	public PlayerControler	playerControler;
	private bool _shot;

	void Start () {
		StartCoroutine (_ExecCoroutine_Test());
	}

	void Update () {
		if (_shot) {
			weaponOwner.transform.position += Vector3.left * Time.deltaTime * 1.5f;
		}
	}

	IEnumerator _ExecCoroutine_Test () {
		DamageManager	damageManager = Finder.GetManager<DamageManager>();
		DeadAction	deadAction = playerControler.GetComponent<DeadAction>();
		Animator	animator = playerControler.GetComponent<Animator>();
		InputManager	input = Finder.GetManager<InputManager>();

		while (playerControler.GetComponent<GroundChecker>().isGround == false) {
			yield return null;
		}
		yield return null;

		_shot = true;
		while (damageManager.hasDamageUpdate == false) {
			yield return null;
		}
		yield return null;
		// The death check runs one frame after the damage update is reported.
		if (deadAction.isDied == false) {
			IntegrationTest.Fail (gameObject);
		}
		if (animator.GetCurrentAnimatorStateInfo(0).IsName("dead") == false) {
			IntegrationTest.Fail(gameObject);
		}
		yield return new WaitForSeconds (0.5f);
		input.binder.bindAxis = true;
		input.binder.axis = Vector2.right;
		// The start position is taken as the right input begins, so only movement caused by that
		// input is measured.
		Vector3 pos = playerControler.transform.position;
		yield return new WaitForSeconds (0.5f);
		if (Vector3.Distance (playerControler.transform.position, pos) >= 0.5f) {
			IntegrationTest.Fail(gameObject);
		}
		input.binder.bindAxis = false;
		yield return new WaitForSeconds (0.5f);
		SitAction sitAction = playerControler.GetComponent<SitAction>();
		input.binder.bindAxis = true;
		// Vector2.up * -1 is (0, -1), the same down direction the sit tests use.
		input.binder.axis = Vector2.up * -1f;
		yield return new WaitForSeconds (0.5f);
		if (sitAction.isSitting) {
			IntegrationTest.Fail(gameObject);
		}
		input.binder.bindAxis = false;
		yield return new WaitForSeconds (0.5f);
		// The axis binding is switched off a second time so that no leftover direction mixes with
		// the attack press.
		input.binder.bindAxis = false;
		HammerAction hammerAction = playerControler.GetComponent<HammerAction>();
		input.binder.BindButton("Attack");
		yield return new WaitForSeconds (0.5f);
		if (hammerAction.isAttacking) {
			IntegrationTest.Fail(gameObject);
		}
		input.binder.ReleaseBindButton("Attack");
		JumpAction jumpAction = playerControler.GetComponent<JumpAction>();
		input.binder.BindButton("Jump");
		yield return new WaitForSeconds (0.5f);
		if (jumpAction .isJumping) {
			IntegrationTest.Fail(gameObject);
		}
		input.binder.ReleaseBindButton("Jump");
		IntegrationTest.Pass(gameObject);
	}
}
