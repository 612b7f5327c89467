/*
 * Sets up the restriction paired with HammerAction: in Awake it hands the base class one predicate
 * per action type, each reading that action's busy flag (bound, sitting, attacking, shooting,
 * damaged, dead, knocked back).
 */
using UnityEngine;

[RequireComponent(typeof(HammerAction))]
public class HammerRestriction : RestrictionBase
{
    void Awake()
    {
        SetInhibitor<BindedAction>(obj => (obj as BindedAction).isBinded);
        SetInhibitor<SitAction>(obj => (obj as SitAction).isSitting);
        SetInhibitor<HammerAction>(obj => (obj as HammerAction).isAttacking);
        SetInhibitor<ShootAction>(obj => (obj as ShootAction).isShooting);
        SetInhibitor<DamagedAction>(obj => (obj as DamagedAction).isDamaged);
        SetInhibitor<DeadAction>(obj => (obj as DeadAction).isDied);
        SetInhibitor<KnockBackAction>(obj => (obj as KnockBackAction).isKnockBack);
    }
}
