/*
 * Runs a hammer swing for this character. Awake instantiates hammerObject as a child at the local
 * origin and keeps its Animator. If HammerRestriction permits, Attack marks the swing active,
 * locks facing through DirectionHandler and queues the animation. Update starts that animation
 * with a ground or air variant plus sounds. On later frames _ResumeCheck ends the swing once the
 * body animator leaves both attack states or the character is damaged or dead.
 */
using UnityEngine;

[RequireComponent (typeof(GroundChecker))]
[RequireComponent (typeof(Animator))]
public class HammerAction : MonoBehaviour {
	public GameObject hammerObject;
	public AudioClip swingAudioClip;
	public AudioClip[] arrayVoice;


	public bool 		isAttacking {get; private set;}
	public GroundChecker		groundChecker {get; private set;}
	public Animator		animator {get; private set;}
	public Animator		hammerAnimator {get; private set;}
	public HammerRestriction	hammerRestriction {get; private set;}
	public DirectionHandler	directionHandler {get; private set;}

	private DeadAction _deadAction;
	private DamagedAction _damageAction;

	private bool _callAnimation;

	void Awake () {
		groundChecker = GetComponent<GroundChecker>();
		animator = GetComponent<Animator>();
		// hammerObject must be assigned in the inspector, since its Animator is read straight
		// after instantiating it.
		hammerAnimator = GameObject.Instantiate(hammerObject).GetComponent<Animator>();
		hammerAnimator.gameObject.transform.parent = transform;
		hammerAnimator.gameObject.transform.localPosition = Vector3.zero;
		hammerRestriction = GetComponent<HammerRestriction>();
		directionHandler = GetComponent<DirectionHandler>();

		_deadAction = GetComponent<DeadAction>();
		_damageAction = GetComponent<DamagedAction>();
	}

	public void Attack () {
		if (hammerRestriction.Permit () == false) {
			return;
		}
        isAttacking = true;
        _callAnimation = true;
		_BindHandle (true);
	}

	private void _BindHandle (bool bind) {
		if (directionHandler == null) {
			return;
		}
		directionHandler.bindDireciton = bind;
	}

	void Update () {
		if (_callAnimation == true) {
			// Standing and airborne swings use different body and hammer animations.
			if(groundChecker.isFoothold == true)
            {
                hammerAnimator.Play("marrylborn_stand");
                animator.Play("labiane_attack1");
            }else
            {
                hammerAnimator.Play("marrylborn_sky");
                animator.Play("labiane_jump_attack");
            }
            // The lambda gives SoundManager a condition that becomes true once the swing has
            // ended.
            Finder.GetManager<SoundManager>().PlaySE(
				SOUND_TYPE.SE,
				swingAudioClip,
				() => isAttacking == false
			);
			// Random.value lies in [0, 1], so the voice plays on about one swing in ten.
			if (Random.value >= 0.9f) {
				Finder.GetManager<SoundManager>().PlaySE(
					SOUND_TYPE.VOICE,
					arrayVoice[Random.Range(0, arrayVoice.Length)],
					() => isAttacking == false
				);
			}
            // Clearing the flag sends later frames to _ResumeCheck. Because Play is called here,
            // the check first runs on the following frame.
            _callAnimation = false;
		} else {
            _ResumeCheck();
		}
	}

	void _ResumeCheck () {
		if (isAttacking == false) {
			return;
		}
		bool doResume = false;
		// Only animator layer 0 is examined.
		bool isCurrentAttack = animator.GetCurrentAnimatorStateInfo(0).IsName("labiane_attack1");
        bool isCurrentAttackJump = animator.GetCurrentAnimatorStateInfo(0).IsName("labiane_jump_attack");
        // The swing ends when the body leaves both attack states, or on damage or death.
        if (!isCurrentAttack && !isCurrentAttackJump) {
			doResume = true;
		}
		if (_damageAction != null && _damageAction.isDamaged) {
			doResume = true;
		}
		if (_deadAction != null && _deadAction.isDied) {
			doResume = true;
		}
		if (doResume) {
			// Only the hammer is sent to idle by trigger; the body animator follows its own
			// transitions.
			hammerAnimator.SetTrigger("idle");
			isAttacking = false;
			_BindHandle (false);
		}
	}
}
