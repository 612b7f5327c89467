/*
 * Integration test checking that pressing down while damaged does not make the player sit. After
 * landing, the weaponOwner slides in until damage starts, and the down axis is then bound. One
 * frame later isSitting must be false. The input is held until damage ends plus a frame and one
 * second, then released.
 */
using UnityEngine;
using System.Collections;

public class TI_DamagedSit : MonoBehaviour {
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
		SitAction sitAction = playerControler.GetComponent<SitAction>();

		while (playerControler.GetComponent<GroundChecker>().isGround == false) {
			yield return null;
		}
		yield return null;

		_shot = true;
		while (damagedAction.isDamaged == false) {
			yield return null;
		}
		yield return null;
		input.binder.bindAxis = true;
		input.binder.axis = Vector2.down;
		yield return null;
		if (sitAction.isSitting) {
			IntegrationTest.Fail(gameObject);
		}
		while (damagedAction.isDamaged == true) {
			yield return null;
		}
		yield return null;
		yield return new WaitForSeconds (1f);
		input.binder.bindAxis = false;
		IntegrationTest.Pass(gameObject);
	}
}
