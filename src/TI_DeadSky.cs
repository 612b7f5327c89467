/*
 * Integration test checking death from a hit in the air. Update drags the weaponOwner from its
 * start toward the player's current position and keeps the camera centred on the player. After
 * DamageManager reports a damage update, the player must be dead yet still in the "damaged" state.
 * Once the player has foothold, the next frame must show the "dead" state.
 */
using UnityEngine;
using System.Collections;

public class TI_DeadSky : MonoBehaviour {
	public WeaponOwner	weaponOwner;
	public PlayerControler	playerControler;
	public Camera	cameraFollow;
	public float timer;
	private Vector3	init_pos;

	void Start () {
		init_pos = weaponOwner.transform.position;
		StartCoroutine (_ExecCoroutine_Test());
	}

	void Update () {
		// With timer starting at 0, it reaches 1 after about 1.43 s (1 / 0.7), when the
		// weaponOwner sits on the player. Past 1 it keeps moving along the same line.
		timer += Time.deltaTime * 0.7f;
		weaponOwner.transform.position = init_pos + (playerControler.transform.position - init_pos) * timer;

		// Only x and y follow the player; the camera keeps its own z so its depth is unchanged.
		cameraFollow.transform.position = new Vector3 (
			playerControler.transform.position.x,
			playerControler.transform.position.y,
			cameraFollow.transform.position.z
		);
	}

	IEnumerator _ExecCoroutine_Test () {
		DamageManager	damageManager = Finder.GetManager<DamageManager>();
		DeadAction	deadAction = playerControler.GetComponent<DeadAction>();
		Animator	animator = playerControler.GetComponent<Animator>();
		GroundChecker	groundChecker = playerControler.GetComponent<GroundChecker>();

		while (damageManager.hasDamageUpdate == false) {
			yield return null;
		}
		yield return null;
		if (deadAction.isDied == false) {
			IntegrationTest.Fail (gameObject);
		}
		if (animator.GetCurrentAnimatorStateInfo(0).IsName("damaged") == false) {
			IntegrationTest.Fail(gameObject);
		}
		while (groundChecker.isFoothold == false) {
			yield return null;
		}
		yield return null;
		if (animator.GetCurrentAnimatorStateInfo(0).IsName("dead") == false) {
			IntegrationTest.Fail(gameObject);
		}
		IntegrationTest.Pass(gameObject);
	}
}
