/*
 * Spawns the effect prefab of the child WeaponEffectPosition whose GameObject name equals the
 * argument, parents the copy to this object and places it on that marker, giving it a WeaponEffect
 * so it goes away once its particles stop.
 */
using UnityEngine;

public class AnimationInstantiateWeapon : MonoBehaviour
{
    public void AnimationInstantiateWeapon_Exec(string name){
        WeaponEffectPosition targetPosition = null;
        // There is no break, so when several markers share the name the last one found is used.
        foreach (var weponEffectPosition in GetComponentsInChildren<WeaponEffectPosition>()) {
            if (weponEffectPosition.name != name){
                continue;
            }
            targetPosition = weponEffectPosition;
        }
        if (targetPosition == null) {
            return;
        }
        var newEffect = GameObject.Instantiate(targetPosition.effect);
        newEffect.gameObject.AddComponent<WeaponEffect>();
        newEffect.transform.parent = transform;
        newEffect.transform.position = targetPosition.transform.position;
    }
}
