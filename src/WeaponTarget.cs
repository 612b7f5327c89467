/*
 * Hit receiver: Awake finds the owning AttackTarget, and each trigger entry or collision contact
 * passes this target and the other collider to DamageManager.ApplyDamage.
 */
using UnityEngine;

using ARPG;

[RequireComponent (typeof (Collider2D))]
public class WeaponTarget : MonoBehaviour
{
    public AttackTarget owner {get; private set;}
    public DamageManager damageManager {get; private set;}
    void Awake() {
        owner = Finder.SearchOwner<AttackTarget>(this);
    }
    void OnTriggerEnter2D(Collider2D inCollider) {
        // The manager is looked up again on each contact, and the call is skipped when none is
        // found.
        damageManager = Finder.GetManager<DamageManager>();
        if (damageManager != null) {
            damageManager.ApplyDamage(this, inCollider);
        }
    }
    void OnCollisionEnter2D(Collision2D inCollision) {
        var inCollider = inCollision.collider;
        if (inCollider == null) return;
        damageManager = Finder.GetManager<DamageManager>();
        if (damageManager != null) {
            damageManager.ApplyDamage(this, inCollider);
        }
    }
}
