/*
 * Integration test checking that a hammer swing started just before a hit is ended by the damage.
 * Attack is pressed as the weaponOwner comes within 2 units of the player. One frame after damage
 * starts and one frame after it ends, isAttacking must be false.
 */
using UnityEngine;
using System.Collections;

public class TI_DamagedPlayingHammer : MonoBehaviour {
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
		yield return null;

		_shot = true;
		// At the 1.5 units per second approach, this threshold is crossed about 1.3 s before the
		// two positions would meet.
		while (Vector3.Distance (playerControler.transform.position, weaponOwner.transform.position) >= 2f) {
			yield return null;
		}
		input.binder.BindButton("Attack");
		while (damagedAction.isDamaged == false) {
			yield return null;
		}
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
