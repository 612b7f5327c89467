/*
 * Puts the object into a dead state when its DeadRestriction allows it. For an object tagged
 * "Player", Dead moves its PlayerBody colliders to the DeadBody layer and turns off every
 * GlideGround collider under the object tagged "Root". For other objects with allDeadProc set, it
 * disables EnemyBody and GroundPoint colliders, makes the Rigidbody2D kinematic and stops
 * movement. FallDead only stops movement and sets the flag, without asking the restriction.
 */
using UnityEngine;

[RequireComponent (typeof(GroundChecker))]
[RequireComponent (typeof(DeadRestriction))]
public class DeadAction : MonoBehaviour {
	public bool isDied { get; private set;}
	public DeadRestriction	deadRestriction {get; private set;}
	public AudioClip deadVoice;

	/// <summary>
	/// When false, a non-player object only gets isDied set; its colliders, physics and movement
	/// are left as they are.
	/// </summary>
	public bool allDeadProc = true;

	void Awake() {
		deadRestriction = GetComponent<DeadRestriction>();
	}

	public void Dead () {
		if (deadRestriction == null || deadRestriction.Permit () == false) {
			return;
		}
		isDied = true;
        // The player branch returns early, so allDeadProc and the rigidbody and movement steps
        // apply only to other objects.
        if (tag == "Player")
        {
            foreach (Collider2D collider in GetComponentsInChildren<Collider2D>())
            {
                if (collider.gameObject.layer == LayerMask.NameToLayer("PlayerBody"))
                {
                    collider.gameObject.layer = LayerMask.NameToLayer("DeadBody");
                    // A collider that was disabled is switched on again after moving to DeadBody.
                    collider.enabled = true;
                }
            }
            GameObject rootObj = GameObject.FindGameObjectWithTag ("Root");
            foreach (Collider2D collider in rootObj.GetComponentsInChildren<Collider2D>()) {
                if (collider.gameObject.layer == LayerMask.NameToLayer("GlideGround")) {
                    collider.enabled = false;
                }
            }
            return;
        }
        if(allDeadProc == false)
        {
            return;
        }
        foreach (Collider2D collider in GetComponentsInChildren<Collider2D>())
        {
            if (collider.gameObject.layer == LayerMask.NameToLayer("EnemyBody") 
                || collider.gameObject.layer == LayerMask.NameToLayer("GroundPoint"))
            {
                collider.enabled = false;
            }
        }
        Rigidbody2D rigidbody = GetComponent<Rigidbody2D> ();
		if (rigidbody != null) {
			rigidbody.isKinematic = true;
		}
		MoveAction moveAction = GetComponent<MoveAction> ();
		if (moveAction != null) {
			moveAction.Move (0f);
		}
	}

	public void FallDead () {
		MoveAction moveAction = GetComponent<MoveAction> ();
		if (moveAction != null) {
			moveAction.Move (0f);
		}
		isDied = true;
	}
}
