/*
 * Integration test checking that holding down before a hit does not leave the player sitting once
 * damage begins. The down axis is bound as the weaponOwner comes within 2 units, and sitting is
 * checked one frame after damage starts. The input stays held for one more second after the damage
 * ends, then the test passes.
 */
using UnityEngine;
using System.Collections;

public class TI_DamagedPlayingSit : MonoBehaviour {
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
		while (Vector3.Distance (playerControler.transform.position, weaponOwner.transform.position) >= 2f) {
			yield return null;
		}
		input.binder.bindAxis = true;
		input.binder.axis = Vector2.down;

		while (damagedAction.isDamaged == false) {
			yield return null;
		}
		yield return null;
		if (sitAction.isSitting) {
			IntegrationTest.Fail(gameObject);
		}
		while (damagedAction.isDamaged == true) {
			yield return null;
		}
		// No state is checked during this second; it only keeps the down input held after
		// recovery.
		yield return new WaitForSeconds (1f);
		input.binder.bindAxis = false;
		IntegrationTest.Pass(gameObject);
	}
}
