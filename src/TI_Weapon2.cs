/*
 * Integration test that moves weaponOwner right at one unit per second each frame and calls
 * IntegrationTest.Pass once the DamageManager reports hasDamageUpdate.
 */
using UnityEngine;
using ARPG;

public class TI_Weapon2 : MonoBehaviour
{
    public WeaponOwner weaponOwner;
    public WeaponTarget weaponTarget;

    public DamageManager damageManager {get; private set;}
    void Start(){
        damageManager = Finder.GetManager<DamageManager>();
    }
    void Update() {
        weaponOwner.transform.position += Vector3.right * Time.deltaTime;
        if (damageManager.hasDamageUpdate) {
            IntegrationTest.Pass(gameObject);
        }
    }
}
