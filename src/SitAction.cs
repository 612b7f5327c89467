/*
 * Turns Sit requests into a one-frame isSitting flag. Sit records a request only if SitRestriction
 * permits it, and Update publishes and then clears it. The flag therefore stays true only while
 * Sit keeps being called every frame.
 */
using UnityEngine;

[RequireComponent(typeof(GroundChecker))]
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(SitRestriction))]
public class SitAction : MonoBehaviour
{
	public bool isSitting { get; private set; }

	public SitRestriction sitRestriction { get; private set; }

	private bool _callSit;

	// --------------------------------
	//  public 
	// --------------------------------

	public void Sit()
	{
		if (sitRestriction.Permit() == false){
			return;
		}
		this._callSit = true;
	}

	// --------------------------------
	//  unity events
	// --------------------------------

	void Awake()
	{
		this.sitRestriction = this.GetComponent<SitRestriction>();
	}

	void Update()
	{
		this.isSitting = this._callSit;
		this._callSit = false;
	}
}
