/*
 * Puts this object into a bound state under another object and releases it again. Bind asks the
 * BindedRestriction for permission and records the binder's DamagedAction and DeadAction. It then
 * switches off ground checking, the dead animation and, optionally, the "body" child collider.
 * Update polls the binder every frame and calls Release once the binder is damaged or has died.
 * Release restores those components and clears the binder references. Awake must run before Bind,
 * because it looks up every component Bind uses.
 */
using UnityEngine;

[RequireComponent(typeof(GroundChecker))]
[RequireComponent(typeof(Rigidbody2D_Controler))]
[RequireComponent(typeof(BindedRestriction))]
public class BindedAction : MonoBehaviour {
	public bool isBinded {get; private set;}
	private GameObject		_binder;
	private DamagedAction	_damagedAction_Binder;
	private DeadAction		_deadAction_Binder;
	private bool _enableBody;

	public BindedRestriction	bindedRestriction {get; private set;}
	public GroundChecker		groundChecker {get; private set;}
	public Collider2D			body {get; private set;}
	public DamagedAnimation		damagedAnimation {get; private set;}
	public DeadAnimation		deadAnimation {get; private set;}


	/// <summary>
	/// When the restriction refuses, this returns false and changes no component, though the binder
	/// references are already stored. inEnableBody opts in to disabling the body collider, and
	/// Release reads the same flag, so it only re-enables a collider that Bind turned off.
	/// </summary>
	public bool Bind (GameObject inBinder, bool inEnableBody = false) {
		_binder = inBinder;

		_damagedAction_Binder = _binder.GetComponent<DamagedAction>();
		_deadAction_Binder = _binder.GetComponent<DeadAction>();

		_enableBody = inEnableBody;

		if (bindedRestriction.Permit() == false) {
			return false;
		}

		if (groundChecker != null) {
			groundChecker.SetDisable();
		}
		if (_enableBody && body != null) {
			body.enabled = false;
		}
		if (deadAnimation != null) {
			deadAnimation.enabled = false;
		}

		isBinded = true;
		return true;
	}

	public void Update () {
		// Damage and death of the binder both lead to one Release call in the same frame.
		bool isDoRelease = false;
		if (_deadAction_Binder != null && _deadAction_Binder.isDied) {
			isDoRelease = true;
		}
		if (_damagedAction_Binder != null && _damagedAction_Binder.isDamaged) {
			isDoRelease = true;
		}
		if (isDoRelease) {
			Release();
		}
	}

	public bool Release () {
		if (groundChecker != null) {
			groundChecker.SetEnable();
		}
		if (_enableBody && body != null) {
			body.enabled = true;
		}
		if (damagedAnimation != null) {
			damagedAnimation.enabled = true;
		}
		if (deadAnimation != null) {
			deadAnimation.enabled = true;
		}

		// Clearing the binder components stops Update from releasing again on the following
		// frames.
		_binder = null;
		_damagedAction_Binder = null;
		_deadAction_Binder = null;
		isBinded = false;

		return true;
	}

	void Awake () {
		bindedRestriction = GetComponent<BindedRestriction>();
		groundChecker = GetComponent<GroundChecker>();
		damagedAnimation = GetComponent<DamagedAnimation>();
		deadAnimation = GetComponent<DeadAnimation>();

		// Only a direct child named "body" is searched. Without it, body stays null and Bind and
		// Release skip the collider step.
		Transform childBodyTransform = transform.Find("body");
		if (childBodyTransform != null) {
			body = childBodyTransform.gameObject.GetComponent<Collider2D>();
		}
	}

}
