/*
 * Gives DeadAction its permission check. Permit returns true in every case, so it never blocks
 * Dead.
 */
using UnityEngine;

[RequireComponent (typeof(DeadAction))]
public class DeadRestriction : MonoBehaviour {
	public DeadAction	deadAction {get; private set;}

	void Awake () {
		deadAction = GetComponent<DeadAction>();
	}

	public bool Permit () {
		return true;
	}
}
