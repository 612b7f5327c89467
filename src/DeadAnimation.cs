/*
 * Plays a character's death once DeadAction reports it. If the character is in the air, it first
 * waits for a landing. Then it starts the death animation and shows an effect built in Awake. It
 * reports actionEnd once the body animation, the effect animation and the particles have all
 * finished. Update steps through Idle, Fall, Dead and ActEnd; ActEnd has no case, so it stays
 * there. Without a GroundChecker the Fall step is skipped.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class DeadAnimation : MonoBehaviour {
	public DeadAction deadAction{ get; private set; }
	public Animator animator{ get; private set; }
	public GroundChecker groundChecker{ get; private set; }
	public GameObject effect;         // 死んだ時に発生するエフェクト
	public Vector2 effectOffset;

	public bool useDeadAnimationName;		//死亡アニメーションを文字指定で使用するか
	public string deadAnimationName = "dead";		//死亡時のアニメーション名前の指定用

	public DeadAnimation.State state { get; private set; }

	public GameObject effectInst { get; private set; }
	public Animator effectInstAnim { get; private set; }
	public ParticleSystem effectInstParticle { get; private set; }

	/// <summary>
	/// True in every state after Idle, including the wait in Fall.
	/// </summary>
	public bool isPlayingDeadAnimation{ get { return state != State.Idle; } }
	public bool actionEnd { get { return state == State.ActEnd; } }

	public enum State
	{
		Idle = 0,
		Fall = 1,
		Dead = 2,
		ActEnd = 3,
	}

	// --------------------------------
	//  unity events
	// --------------------------------

	void Awake()
	{
		this.deadAction = this.GetComponent<DeadAction>();
		this.animator = this.GetComponent<Animator>();
		this.groundChecker = this.GetComponent<GroundChecker>();

		if (this.effect != null){
			// Built once here and parented at effectOffset, so it follows the body. It stays
			// hidden until _PlayDeadAnimation shows it.
			this.effectInst = Instantiate(this.effect);
			this.effectInstAnim = this.effectInst.GetComponent<Animator>();
			this.effectInstParticle = this.effectInst.GetComponent<ParticleSystem>();
			this.effectInst.transform.parent = this.transform;
			this.effectInst.transform.localPosition = this.effectOffset;
			this.effectInst.gameObject.SetActive(false);
		}

		this.state = State.Idle;
	}

	void Update()
	{
		switch (this.state){
			case State.Idle:
				if (deadAction.isDied){
					if (this.groundChecker != null && this.groundChecker.isFoothold == false){
						// An airborne death plays the damaged trigger first and holds in Fall
						// until the character lands.
						this.animator.SetTrigger("damaged");
						this.state = State.Fall;
					}
					else {
						this._PlayDeadAnimation();
						this.state = State.Dead;
					}
				}
				break;
			case State.Fall:
				if (this.groundChecker != null && this.groundChecker.isFoothold){
					this._PlayDeadAnimation();
					this.state = State.Dead;
				}
				break;
			case State.Dead:
				// The sequence ends only when the body animation, the effect animation and the
				// particles have all finished. While the body animator is still moving to the death
				// state, the state info is that of the state it leaves.
				bool isEnd = true;
				if (this.animator.IsInTransition(0) || this.animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f){
					isEnd = false;
				}
				if (this.effectInstAnim != null){
					if (this.effectInstAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f){
						isEnd = false;
					}
				}
				if (this.effectInstParticle != null){
					if (this.effectInstParticle.isPlaying){
						isEnd = false;
					}
				}

				if (isEnd){
					this.state = State.ActEnd;
				}
				break;	
		}
	}

	private void _PlayDeadAnimation()
	{
		// Play jumps straight to the named state; otherwise the "dead" trigger leaves the
		// transition to the Animator controller.
		if (this.useDeadAnimationName)
			this.animator.Play(this.deadAnimationName);
		else
			this.animator.SetTrigger("dead");

		if (this.effectInst != null)
			this.effectInst.gameObject.SetActive(true);
	}
}
