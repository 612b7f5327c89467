/*
 * Attack source holding a hit's AttackParameter and additive statuses, a death UI sprite and
 * animation name, and the WeaponOwner it belongs to. Start finds that owner through
 * Finder.SearchOwner unless SetOwner set it first, and adds DeadProcess.Default when no
 * DeadProcess.ProcessBase is on the object. When selected in the editor, it draws its knockback as
 * a green line.
 */
using UnityEngine;
using ARPG;

// 武器の攻撃の根幹をになる単位
// ・他への攻撃力付与
// ・攻撃を行う
public class Weapon : MonoBehaviour
{
    // 混乱を避けるためにdisableは触らない
    public bool disable {get; set;}

    public WeaponOwner owner {get; private set;}

    [HideInInspector]
    public string description;

    public AttackParameter attackParameter;
    public AdditiveStatus[] additiveStatusArray;

    public Sprite deadUI_Sprite;
    public string deadUI_AnimationName = string.Empty;

    public DeadProcess.ProcessBase deadProcess {get; private set;}

    public WeaponEffectPosition weponEffectPosition {get; private set;}
    void Awake() {
        // The first WeaponEffectPosition on this object or its children, or null.
        weponEffectPosition = GetComponentInChildren<WeaponEffectPosition>();
    }
    void Start() {
        if (owner == null ) {
            owner = Finder.SearchOwner<WeaponOwner>(this);
        }
        deadProcess = GetComponent<DeadProcess.ProcessBase>();
        if (deadProcess == null) {
            deadProcess = gameObject.AddComponent<DeadProcess.Default>();
        }
    }
    public void SetOwner(WeaponOwner inOwner) {
        // The first owner set wins; later calls leave it unchanged.
        if (owner == null) {
            owner = inOwner;
        }
    }

    void OnDrawGizmosSelected() {
        if (attackParameter == null) {
            return;
        }
        if (!attackParameter.useKnockBack) {
            return;
        }
        Vector2 knockBack = attackParameter.knockBackVector;
        // owner の向きを見ないとノックバックの向きが分かりづらいのでflipする
        var weaponOwner = Finder.SearchOwner<WeaponOwner>(this);
        if (weaponOwner != null) {
            var directionHandler = weaponOwner.GetComponent<DirectionHandler>();
            if (directionHandler != null && directionHandler.defaultIsLeft) {
                knockBack.x = -1 *  knockBack.x; // 左向き
            }
        }
        // Length scales with power: angle 0 and knockBackPower 20 give (1, 0) * 2, a 2-unit line,
        // pointing left when defaultIsLeft.
        knockBack = knockBack * attackParameter.knockBackPower / 10.0f;
        Gizmos.color = Color.green;
        Gizmos.DrawLine(transform.position, transform.position + ((Vector3)knockBack));
    }
}
