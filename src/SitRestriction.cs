/*
 * In Awake, registers through SetInhibitor the conditions behind SitAction's Permit check: bound,
 * damaged, not on a foothold, died, knocked back and shooting, each keyed by its component type.
 */
using UnityEngine;

[RequireComponent (typeof(SitAction))]
public class SitRestriction : RestrictionBase
{
	public DamagedAction damagedAction { get; private set; }
	public GroundChecker groundChecker { get; private set; }
	
	void Awake()
	{
		SetInhibitor<BindedAction>(obj => (obj as BindedAction).isBinded);
		SetInhibitor<DamagedAction>(obj => (obj as DamagedAction).isDamaged);
		SetInhibitor<GroundChecker>(obj => (obj as GroundChecker).isFoothold == false);
		SetInhibitor<DeadAction>(obj => (obj as DeadAction).isDied);
		SetInhibitor<KnockBackAction>(obj => (obj as KnockBackAction).isKnockBack);
		SetInhibitor<ShootAction> (obj => (obj as ShootAction).isShooting);
	}
}
