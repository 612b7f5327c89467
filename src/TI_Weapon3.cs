/*
 * Integration test that moves weaponOwner left at one unit per second while a coroutine checks
 * each frame for the player's DamagedAction to report isDamaged, then passes; the cached
 * DamageManager takes no part in the result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ARPG;

public class TI_Weapon3 : MonoBehaviour
{
    public WeaponOwner weaponOwner;
    public WeaponTarget weaponTarget;

    public PlayerControler playerControler;

    public DamageManager damageManager {get; private set;}
    void Start(){
        damageManager = Finder.GetManager<DamageManager>();
        StartCoroutine(_ExecCoroutine_Test());
    }
    void Update() {
        weaponOwner.transform.position += Vector3.left * Time.deltaTime;
    }

    private IEnumerator _ExecCoroutine_Test() {
        var damagedAction = playerControler.GetComponent<DamagedAction>();
        while (!damagedAction.isDamaged) {
            yield return null;
        }
        // 特に目立った問題はないので、just pass
        IntegrationTest.Pass(gameObject);
    }
}
