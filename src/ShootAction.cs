/*
 * Runs a bow shot as a state machine, from the input press to the arrow launch. A caller feeds
 * input through UpdateShootInput. Update turns a fresh press into Setup_Init when the restriction
 * permits it and stamina suffices, then plays the draw in Setup. It waits in Aim for the button to
 * be released, then spawns an arrow aimed from the bow's center to its current anchor child.
 * Resume then resets both animators. The bow is a separate instantiated child with its own
 * Animator, so its triggers and the character's triggers are set side by side.
 */
using UnityEngine;
using System.Text.RegularExpressions;

[RequireComponent(typeof(ShootRestriction))]
public class ShootAction : MonoBehaviour, IPausable, IDelegatableObserver
{
    static readonly Regex s_anchorRegex = new Regex(@"^anchor_");

    public GameObject bowObject;

    public Animator bowAnimator { get; private set; }
    public Animator animator { get; private set; }

    public Arrow arrow;

    public float arrowSpeed;

    /// <summary>準備/構え/解放</summary>
    public enum State
    {
        Idle,
        Setup_Init,
        Setup,
        Aim,
        Release,
        Resume,
    }

    /// <summary>
    /// Each shot needs one point of stamina and uses it up.
    /// </summary>
    public int stamina { get { return 1; } }

    public ShootRestriction shootRestriction { get; private set; }

    public bool input { get; private set; }
    public bool prevInput { get; private set; }
    public Vector2 inputRawVec { get; private set; }

    public State state { get; private set; }

    public bool isShooting { get { return state != State.Idle; } }

    public AudioClip audioClipRelease;
    public AudioClip audioClipInit;

    public SoundManager soundManager { get; private set; }

    Stamina_Status _staminaStatus;

    public GameObject _root;

    void Awake()
    {
        _root = GameObject.FindGameObjectWithTag("Root");

        bowAnimator = Instantiate<GameObject>(bowObject).GetComponent<Animator>();
        animator = GetComponent<Animator>();
        _staminaStatus = GetComponent<Stamina_Status>();
    
        bowAnimator.gameObject.transform.parent = transform;
        bowAnimator.gameObject.transform.localPosition = Vector3.zero;

        shootRestriction = GetComponent<ShootRestriction>();

        state = State.Idle;
    }

    public void UpdateShootInput(bool inInput, Vector2 inRawVec)
    {
        // _updateInput sees a press only when this value is true and the value from the previous
        // call was false.
        prevInput = input;

        input = inInput;

        inputRawVec = inRawVec;
    }

    public bool isPause { get; private set; }

    void _updateInput()
    {
        var permit = shootRestriction.Permit();

        var execute = input && !prevInput;

        if(_staminaStatus.stamina < stamina)
        {
            execute = false;
        }


        if(execute && permit && !isShooting)
        {
            state = State.Setup_Init;
        }
        else if(!permit && isShooting)
        {
            bowAnimator.SetTrigger("idle");
            state = State.Idle;
        }
    }

    void Update()
    {
        if(isPause) return;

        _updateInput();

        bowAnimator.SetFloat("upper_rate", inputRawVec.y);

        switch(state)
        {
            case State.Setup_Init:
            {
                bowAnimator.SetTrigger("setup");

                animator.SetTrigger("shoot");

                state = State.Setup;
            }
            break;

            case State.Setup:
            if(input == false)
            {
                state = State.Resume;
                return;
            }
            // The draw counts as finished once the bow's base layer leaves the setup state. The
            // init sound is given a condition that becomes true once the state is no longer Aim.
            if(!bowAnimator.GetCurrentAnimatorStateInfo(0).IsName("setup"))
            {
                Finder.GetManager<SoundManager>().PlaySE(SOUND_TYPE.SE, audioClipInit, () => state != State.Aim, 0ul, null);

                state = State.Aim;
            }
            break;

            case State.Aim:
            if(input == false)
            {
                var spriteRenderer = bowAnimator.GetComponent<SpriteRenderer>();
                // The bow sprite's name must start with anchor_, because that name picks the child
                // used as the aim point. Otherwise the release is tried again on later frames
                // while the state stays in Aim.
                if (!s_anchorRegex.Match(spriteRenderer.sprite.name).Success)
                {
                    Debug.Log(spriteRenderer.sprite.name);
                    break;
                }

                var nameAnchor = spriteRenderer.sprite.name;
                GameObject anchor = null;
                GameObject center = null;
                try
                {
                    anchor = bowAnimator.transform.Find(nameAnchor).gameObject;
                    center = bowAnimator.transform.Find("center").gameObject;
                }
                catch(System.Exception e)
                {
                    Debug.LogException(e);
                    Debug.LogError("nameAnchor => " + nameAnchor);
                }

                Finder.GetManager<SoundManager>().PlaySE(SOUND_TYPE.SE, audioClipRelease, null, 0ul, null);

                // The direction runs from center to anchor. For example, an offset of (3, 4)
                // normalizes to (0.6, 0.8), which gives a direction_rate of 0.8, and with
                // arrowSpeed 10 a launch velocity of (6, 8).
                var sub = anchor.transform.position - center.transform.position;
                var vec = sub.normalized;

                bowAnimator.SetTrigger("shot");
                bowAnimator.SetFloat("direction_rate", vec.y);

                animator.SetTrigger("shoot_release");
                animator.SetFloat("shoot_direction_rate", vec.y);

                var shootedArrow = Instantiate<Arrow>(arrow);
                // Parenting with worldPositionStays false places the arrow exactly at the center.
                // Moving it under the root then keeps that world position but detaches it from the
                // bow.
                shootedArrow.transform.SetParent(center.transform,false);
                shootedArrow.transform.parent = _root.transform;
                shootedArrow.GetComponent<Weapon>().SetOwner(GetComponent<WeaponOwner>());
                shootedArrow.Shot(vec * arrowSpeed);

                if(_staminaStatus != null)
                {
                    _staminaStatus.UseStamina(stamina);
                }

                state = State.Release;
            }
            break;

            case State.Release:
            // The Release state lasts until the character animator's current state reaches its
            // end.
            if(animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                state = State.Resume;
            }
            break;

            case State.Resume:
            bowAnimator.SetTrigger("idle");

            animator.SetTrigger("default");

            state = State.Idle;
            break;
        }
    }

    public void Pause()
    {
        isPause = true;
    }

    public void UnPause()
    {
        isPause = false;
    }

    public void Notify(DelegatableControl control)
    {
        // Forcing input off makes Setup cancel to Resume, and makes Aim fire on the next Update.
        if(isShooting && control.delegated) input = false;
    }
}
