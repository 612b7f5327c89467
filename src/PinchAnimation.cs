/*
 * Sets the Animator's "pinch" bool while the player's HP state is Red. The PlayerManager is looked
 * up each frame until found, and the frame that finds it writes nothing.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class PinchAnimation : MonoBehaviour
{
	private PlayerManager _playerManager;

	//Animator
	private Animator _animator;

	// --------------------------------
	//  unity events
	// --------------------------------

	void Awake()
	{
		this._animator = this.GetComponent<Animator>();
	}

	void Update()
	{
		if (this._playerManager == null){
			this._playerManager = Finder.GetManager<PlayerManager>();
			return;
		}
		
		this._animator.SetBool("pinch", this._playerManager.hpState == PlayerHP_State.Red);
	}
}
