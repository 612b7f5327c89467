/*
 * Integration test that moves weaponOwner left at 1.5 units per second into the player and checks
 * layer 0 of its Animator: "damaged" once isDamaged turns true, and "stand" once it turns false
 * again, calling IntegrationTest.Fail on each mismatch before the final Pass.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ARPG;

public class TI_Weapon4 : MonoBehaviour
{
    public WeaponOwner weaponOwner;

    public PlayerControler playerControler;

    public DamageManager damageManager {get; private set;}
    void Start(){
        damageManager = Finder.GetManager<DamageManager>();
        StartCoroutine(_ExecCoroutine_Test());
    }
    void Update() {
        weaponOwner.transform.position += Vector3.left * Time.deltaTime * 1.5f;
    }

    private IEnumerator _ExecCoroutine_Test() {
        var damagedAction = playerControler.GetComponent<DamagedAction>();
        var animator = playerControler.GetComponent<Animator>();
        while (!damagedAction.isDamaged) {
            yield return null;
        }
        // The extra frame gives the Animator an update after isDamaged changes before its state is
        // read.
        yield return null;
        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("damaged")) {
            IntegrationTest.Fail(gameObject);
        }
        while (damagedAction.isDamaged) {
            yield return null;
        }
        yield return null;
        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("stand")) {
            IntegrationTest.Fail(gameObject);
        }
        IntegrationTest.Pass(gameObject);
    }
}
