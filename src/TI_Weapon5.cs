/*
 * Repeats the 1.5-units-per-second damage test with the camera following the player; after damage
 * ends, layer 0 of the Animator must be in "fall_start" rather than "stand", or
 * IntegrationTest.Fail is called before Pass.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ARPG;

public class TI_Weapon5 : MonoBehaviour
{
    public WeaponOwner weaponOwner;

    public Camera cameraFollow;

    public PlayerControler playerControler;
    public DamageManager damageManager {get; private set;}
    void Start(){
        damageManager = Finder.GetManager<DamageManager>();
        StartCoroutine(_ExecCoroutine_Test());
    }
    void Update() {
        weaponOwner.transform.position += Vector3.left * Time.deltaTime * 1.5f;
        // Copies the player's x and y while keeping the camera's own z.
        cameraFollow.transform.position = new Vector3(playerControler.transform.position.x, playerControler.transform.position.y, cameraFollow.transform.position.z);
    }

    private IEnumerator _ExecCoroutine_Test() {
        var damagedAction = playerControler.GetComponent<DamagedAction>();
        var animator = playerControler.GetComponent<Animator>();
        while (!damagedAction.isDamaged) {
            yield return null;
        }
        yield return null;
        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("damaged")) {
            IntegrationTest.Fail(gameObject);
        }
        while (damagedAction.isDamaged) {
            yield return null;
        }
        // As after the hit, one frame passes before the Animator state is read.
        yield return null;
        // カメラ追従も入れているため、先に遷移する
        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("fall_start")) {
            IntegrationTest.Fail(gameObject);
        }
        IntegrationTest.Pass(gameObject);
    }
}
