/*
 * Integration test checking that the attack button does not start a hammer swing while the player
 * is damaged. After the player lands, Update slides the weaponOwner left at 1.5 units per second
 * until it hits. The coroutine then holds Attack. The test fails if isAttacking is set during the
 * damage or one frame after it ends, and otherwise passes and releases the button.
 */
using UnityEngine;
using System.Collections;

public class TI_DamagedHammer : MonoBehaviour {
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
		InputManager input = Finder.GetManager<InputManager>();
		DamagedAction damagedAction = playerControler.GetComponent<DamagedAction>();
		HammerAction hammerAction = playerControler.GetComponent<HammerAction>();

		while (playerControler.GetComponent<GroundChecker>().isGround == false) {
			yield return null;
		}
		// The extra frame after each wait lets the player's components react before their state is
		// read.
		yield return null;

		_shot = true;
		while (damagedAction.isDamaged == false) {
			yield return null;
		}
		yield return null;
		input.binder.BindButton("Attack");
		yield return null;
		if (hammerAction.isAttacking) {
			IntegrationTest.Fail(gameObject);
		}
		while (damagedAction.isDamaged == true) {
			yield return null;
		}
		yield return null;
		if (hammerAction.isAttacking) {
			IntegrationTest.Fail(gameObject);
		}
		yield return null;
		input.binder.ReleaseBindButton("Attack");
		IntegrationTest.Pass(gameObject);
	}
}
