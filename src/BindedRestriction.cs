/*
 * Blocks binding while this object is already bound, dead or knocked back. It registers one
 * RestrictionBase inhibitor for each of these conditions, and a condition whose component is
 * absent is not registered.
 */
using UnityEngine;

[RequireComponent(typeof(BindedAction))]
public class BindedRestriction : RestrictionBase {

	void Awake () {
		SetInhibitor<BindedAction> (obj => (obj as BindedAction).isBinded == true);
		SetInhibitor<DeadAction> (obj => (obj as DeadAction).isDied == true);
		SetInhibitor<KnockBackAction> (obj => (obj as KnockBackAction).isKnockBack == true);
	}
}
