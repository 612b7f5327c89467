/*
 * Base for permission checks. Subclasses register inhibitors, each pairing a sibling component
 * with a predicate, and Permit refuses while any predicate is true for its component.
 */
using UnityEngine;
using System.Collections.Generic;

public class RestrictionBase : MonoBehaviour {
	public class ActionInhibitor {
		public MonoBehaviour	inhibitor;
		public System.Func<MonoBehaviour, bool> function;

		public ActionInhibitor (MonoBehaviour inInHibitor, System.Func<MonoBehaviour, bool> inFunction) {
			inhibitor = inInHibitor;
			function = inFunction;
		}
	}
	protected List<ActionInhibitor>	listInhibitor;

	/// <summary>
	/// Nothing is stored when this object lacks a T, so an absent component never blocks anything.
	/// The list is created on the first registration.
	/// </summary>
	protected void SetInhibitor<T> (System.Func<MonoBehaviour, bool> inFunction) where T : MonoBehaviour {
		var component = GetComponent<T>();
		if (component == null) {
			return;
		}
		if (listInhibitor == null) {
			listInhibitor = new List<ActionInhibitor>();
		}
		listInhibitor.Add (new ActionInhibitor (component, inFunction));
	}

	/// <summary>
	/// Allows the action when nothing is registered or every predicate returns false; the scan
	/// stops at the first true one.
	/// </summary>
	virtual public bool Permit () {
		if (listInhibitor == null) {
			return true;
		}
		foreach (var p in listInhibitor) {
			if (p.function (p.inhibitor) == true) {
				return false;
			}
		}
		return true;
	}
}
