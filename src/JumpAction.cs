/*
 * Turns jump requests into a per-frame state machine. Jump asks JumpRestriction for permission and
 * latches the input and speeds. Update turns that latch into a press edge and a hold, and moves
 * the state from Accept to JumpUp to Refuse and back to Accept. During JumpUp, FixedUpdate burns
 * down a timer sized from the initial speed and gravity, and holding slows the burn. GroundChecker
 * is told when the jump starts and ends, and its sky and glide flags gate presses.
 */
using UnityEngine;
using ARPG_Extension;

[RequireComponent(typeof(GroundChecker))]
[RequireComponent(typeof(JumpRestriction))]
public class JumpAction : MonoBehaviour, IPausable
{
    /// <summary>
    /// initJumpSpeedFlg is raised when a jump starts, and it lets JumpUp continue before the
    /// vertical speed has turned positive.
    /// </summary>
    public bool initJumpSpeedFlg, sustainJumpSpeedFlg;

    public enum State
    {
        Accept,
        JumpUp,
        Refuse,
        WaitExecEnd
    }
    public State state { get; private set; }
    public bool input { get; private set; }
    public bool inputPrev { get; private set; }
    public float initSpeed { get; private set; }
    public float sustainSpeed { get; private set; }
    public bool isSustain { get; private set; }
    public bool isJumping { get; private set; }
    public JumpRestriction jumpRestriction { get; private set; }

    public bool pausing { get; private set; }

    private float sustainTimer { get; set; }

    private GroundChecker _groundChecker;
    private Rigidbody2D_Controler _rigidbody2D_Controler;

    /// <summary>
    /// Call this every frame the button is held; Update clears the latch each frame, so a single
    /// call is one press with no hold.
    /// </summary>
    public void Jump(float inInitSpeed, float inSustainSpeed)
    {
        if (!jumpRestriction.Permit()) return;

        input = true;
        initSpeed = inInitSpeed;
        sustainSpeed = inSustainSpeed;
    }

    void Update()
    {
        if (pausing)
            return;

        bool callDown = false, callBind = input;

        if (!inputPrev && input)
            callDown = true;
        inputPrev = input;

        input = false;

        if(_RejectJumpCall())
        {
            callDown = false;
            callBind = false;
        }

        isSustain = false;
        switch (state)
        {
            case State.Accept:
                if (callDown)
                {
                    isJumping = true;

                    initJumpSpeedFlg = true;
                    // Time for the initial speed to fall to zero under gravity: initSpeed 5 with
                    // gravity.y -9.81 gives about 0.51 s.
                    sustainTimer = -1f * initSpeed / Physics2D.gravity.y;
                    _groundChecker.CallSky();

                    state = State.JumpUp;
                }
                else
                {
                    isJumping = false;
                }
                break;

            case State.JumpUp:

                if (sustainTimer > 0f && (_rigidbody2D_Controler.verticalSpeed > 0f || initJumpSpeedFlg))
                {
                    if (callBind)
                        isSustain = true;
                }
                else
                {
                    _groundChecker.OffSky();
                    state = State.Refuse;
                }

                break;

            case State.Refuse:
                if (_groundChecker.isGround)
                    isJumping = false;

                // Requiring release before Accept keeps a held button from jumping again on
                // landing.
                if (_groundChecker.isGround && (!callBind))
                {
                    state = State.Accept;
                }
                break;
        }

    }

    void FixedUpdate()
    {
        if (pausing)
            return;

        if (state == State.JumpUp)
        {
            sustainTimer -= Time.deltaTime;

            if (isSustain)
                sustainTimer += -1f * sustainSpeed * Time.deltaTime / Physics2D.gravity.y;
        }
    }

    void Awake()
    {
        _rigidbody2D_Controler = this.GetRigidbody2D_Controler();
        _groundChecker = GetComponent<GroundChecker>();
        jumpRestriction = GetComponent<JumpRestriction>();

        // Starting in Refuse makes the first jump wait until the checker reports ground.
        state = State.Refuse;
        input = false;
        isSustain = false;
    }

    #region private
    bool _RejectJumpCall()    // Jumpをしてはいけないときにtrueを返す
    {
        if (_groundChecker.isSky && !isJumping)
            return true;

        if (_groundChecker.isGlide)
            return true;

        return false;
    }
    #endregion

    #region IPausable
    public void Pause() { pausing = true; }
    public void UnPause() { pausing = false; }
    #endregion

}
