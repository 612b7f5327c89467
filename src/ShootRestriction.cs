/*
 * In Awake, registers one inhibitor per component type with RestrictionBase: bound, hammer
 * attacking, damaged, died and knocked back.
 */
using UnityEngine;

public class ShootRestriction : RestrictionBase {
	void Awake()
	{
		SetInhibitor<BindedAction> (obj => (obj as BindedAction).isBinded);
		SetInhibitor<HammerAction> (obj => (obj as HammerAction).isAttacking);
		SetInhibitor<DamagedAction> (obj => (obj as DamagedAction).isDamaged);
		SetInhibitor<DeadAction> (obj => (obj as DeadAction).isDied);
		SetInhibitor<KnockBackAction> (obj => (obj as KnockBackAction).isKnockBack);
	}
}
