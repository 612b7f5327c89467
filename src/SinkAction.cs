/*
 * Sinks a character into the ground and brings it back up. StartSink and EndSink set the state
 * that FixedUpdate runs. In Sink, while grounded, the GroundPoint child moves up and the character
 * moves down. depth is the child's drift from its starting local y. Reaching deadDepth requests a
 * fatal weapon from the DamageManager, sets up a "sink" death and stops in Dead. In Resume the
 * character rises with its horizontal speed until the child is back at its start, then returns to
 * Idle.
 */
using UnityEngine;

public class SinkAction : MonoBehaviour, IPausable
{
	public enum State
	{
		Idle = 0,
		Sink,
		Resume,
		Dead,
	}

	// ---------------------------------------------

	private GameObject targetObject;
	private Rigidbody2D targetRigidbody2D;
	private GameObject groundObject;
	private GroundChecker groundChecker;

	// ---------------------------------------------

	private State _state;

	public bool isSinking { get; private set; }

	public float depth
	{
		get
		{
			if (this.groundObject == null){ return 0f; }
			// Absolute drift, e.g. a start of 0.5 and a current 0.8 gives 0.3.
			return Mathf.Abs(this._initialY - groundObject.transform.localPosition.y);
		}
	}

	public float sinkSpeed;
	public float resumeRate;
	public bool isLeftResume;
	public float deadDepth;
	public AudioClip deadVoice;

	private float _initialY;

	// ---------------------------------------------

	public void StartSink()
	{
		// The area calls this every step: a dead character stays dead rather than being killed again.
		if (this._state == State.Dead){ return; }
		this.isSinking = true;
		this._state = State.Sink;
	}

	public void EndSink()
	{
		// Likewise for a resume area touched at the same time: Resume would let StartSink sink it again.
		if (this._state == State.Dead){ return; }
		this.isSinking = false;
		this._state = State.Resume;
	}

	// ---------------------------------------------

	private void _State_Sink()
	{
		// Per-step distance from a per-second speed: sinkSpeed 2 at a 0.02 s step gives 0.04.
		float sinkY = Time.deltaTime * this.sinkSpeed;

		if (groundChecker.isGround){
			this._PositionUpdate_Sink(sinkY);
		}

		// Checked even when not grounded, so a depth already reached still kills.
		if (depth >= this.deadDepth){
			var manager = Finder.GetManager<DamageManager>();
			Weapon weapon = manager.MustDie();
			// The weapon's death process gets the "sink" animation and the DeadAction gets the
			// sink voice; Dead then stops any further sinking.
			weapon.gameObject.AddComponent<DeadProcess.Default>().animationName = "sink";
			targetObject.GetComponent<DeadAction>().deadVoice = this.deadVoice;
			this._state = State.Dead;
			return;
		}
	}

	private void _State_Dead()
	{
	}

	private void _State_SinkEnd()
	{
		// Rise follows horizontal speed: moving at 3 with resumeRate 0.5 at 0.02 s gives 0.03.
		// isLeftResume flips the sign so moving left rises instead. Standing still or moving the
		// other way gives no rise.
		float resumeY = targetRigidbody2D.velocity.x * resumeRate * Time.deltaTime;

		if (isLeftResume){
			resumeY *= -1f;
		}
		if (resumeY <= 0){
			return;
		}

		if (this._PositionUpdate_Resume(resumeY)){
			_state = State.Idle;
			return;
		}
	}

	private void _State_Idle()
	{
	}

	private void _PositionUpdate_Sink(float sinkY)
	{
		this.groundObject.transform.Translate(Vector3.up * sinkY);
		this.targetObject.transform.Translate(Vector3.down * sinkY);
	}

	private bool _PositionUpdate_Resume(float resumeY)
	{
		this.targetObject.transform.Translate(Vector3.up * resumeY);
		this.groundObject.transform.Translate(Vector3.down * resumeY);

		// Once the child passes below its start, it is snapped back to _initialY and Resume ends.
		if (_initialY > groundObject.transform.localPosition.y){
			Vector3 pos = groundObject.transform.localPosition;
			pos.y = _initialY;
			groundObject.transform.localPosition = pos;
			return true;
		}
		return false;
	}

	// ---------------------------------------------
	//  unity events	
	// ---------------------------------------------

	void Awake()
	{
		this.targetObject = this.gameObject;
		this.targetRigidbody2D = this.GetComponent<Rigidbody2D>();
		// Needs a GroundPoint under this object; its starting local y becomes the depth reference.
		this.groundObject = this.GetComponentInChildren<GroundPoint>().gameObject;
		this.groundChecker = this.GetComponent<GroundChecker>();

		this._initialY = this.groundObject.transform.localPosition.y;
	}

	void FixedUpdate()
	{
		switch (this._state){
			case State.Sink:  this._State_Sink();    break;
			case State.Resume:  this._State_SinkEnd(); break;
			case State.Idle:  this._State_Idle();    break;
			case State.Dead:  this._State_Dead();    break;
		}
	}

	public void Pause()
	{
	}

	public void UnPause()
	{
	}
}
