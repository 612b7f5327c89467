/*
 * Integration test that calls IntegrationTest.Fail for each of weapon and weaponTarget lacking an
 * owner, then IntegrationTest.Pass.
 */
using UnityEngine;

public class TI_Weapon : MonoBehaviour
{
    public Weapon weapon;
    public WeaponTarget weaponTarget;

    void Start(){
        if (weapon.owner == null) {
            IntegrationTest.Fail(gameObject);
        }
        if (weaponTarget.owner == null) {
            IntegrationTest.Fail(gameObject);
        }
        IntegrationTest.Pass(gameObject);
    }
}
