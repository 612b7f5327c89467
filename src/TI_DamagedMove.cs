/*
 * Integration test checking that horizontal input does not move the player while damaged. After
 * landing, the axis is held to the right and the weaponOwner slides toward the player. One frame
 * after damage begins, isMoving must be false. Once damage ends, the test releases the axis
 * binding and passes without a further check.
 */
using UnityEngine;
using System.Collections;

public class TI_DamagedMove : MonoBehaviour {
	public WeaponOwner		weaponOwner;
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
		MoveAction moveAction = playerControler.GetComponent<MoveAction>();

		while (playerControler.GetComponent<GroundChecker>().isGround == false) {
			yield return null;
		}
		yield return null;
		input.binder.bindAxis = true;
		input.binder.axis = Vector2.right;
		yield return null;

		_shot = true;
		while (damagedAction.isDamaged == false) {
			yield return null;
		}
		yield return null;
		if (moveAction.isMoving) {
			IntegrationTest.Fail(gameObject);
		}
		while (damagedAction.isDamaged == true) {
			yield return null;
		}
		yield return null;
		input.binder.bindAxis = false;
		IntegrationTest.Pass(gameObject);
	}
}
