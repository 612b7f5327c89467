/*
 * Reads player input and drives the move, sit, jump, hammer and shoot actions on the same object
 * through a HandlerStateFunc. The setup state polls every frame until a SequenceManager is found
 * and reports the game state; then it fetches the InputManager and queues the main state. The main
 * state does nothing while the DelegatableControl added in Awake is delegated. Otherwise it
 * updates sit, move, jump, hammer and shoot in that order.
 */
using UnityEngine;

[RequireComponent(typeof(MoveAction))]
[RequireComponent(typeof(JumpAction))]
[RequireComponent(typeof(SitAction))]
[RequireComponent(typeof(HammerAction))]
[RequireComponent(typeof(GroundChecker))]
[RequireComponent(typeof(ShootRestriction))]
public class PlayerControler : MonoBehaviour
{
    private MoveAction _moveAction;
    private JumpAction _jumpAction;
    private SitAction _sitAction;
    private HammerAction _hammerAction;
    private ShootAction _shootAction;

    private DelegatableControl _delegatableControl;

    private HandlerStateFunc _handlerStatFunc;

    #region Public Variables

    [Tooltip("移動速度です")]
    public float moveSpeed;
    [Tooltip("ジャンプの初速です")]
    public float jumpSpeedInit;
    [Tooltip("ジャンプ中にボタンを押し込むと毎秒この分だけ速度が加算されます")]
    public float jumpSpeedSustain;
    [Tooltip("ジョイスティックが座るのに必要な下方向判定とする閾値"), Range(0.0f, 1.0f)]
    public float thresholdKeySit;

    #endregion Public Variables

    #region Public Properties

    public InputManager input { get; private set; }

    public bool delegated
    {
        get
        {
            return _delegatableControl.delegated;
        }
    }

    #endregion Public Properties

    #region Private Functions

    private void Awake()
    {
        _handlerStatFunc = new HandlerStateFunc();
        // Only queued; Setup first runs on the first Update, where HandlerStateFunc switches
        // states.
        _handlerStatFunc.SetActionCurrent(_ExecState_Setup);

        _moveAction = GetComponent<MoveAction>();
        _jumpAction = GetComponent<JumpAction>();
        _sitAction = GetComponent<SitAction>();
        _hammerAction = GetComponent<HammerAction>();
        _shootAction = GetComponent<ShootAction>();
        // Created at runtime on this object; the delegated property reads from it.
        _delegatableControl = gameObject.AddComponent<DelegatableControl>();
    }

    private void Update()
    {
        if (_handlerStatFunc != null)
        {
            _handlerStatFunc.Update();
        }
    }

    private void _ExecState_Setup()
    {
        var sequence = Finder.GetManager<SequenceManager>();
        if (sequence == null)
        {
            return;
        }

        if (sequence.isStateGame)
        {
            // input is assigned only here, so every Main-state update depends on Setup having run
            // first.
            input = Finder.GetManager<InputManager>();
            // Takes effect on the next Update, so Main does not run in this frame.
            _handlerStatFunc.SetActionCurrent(_ExecState_Main);
        }
    }

    private void _ExecState_Main()
    {
        if (delegated)
        {
            return;
        }

        _UpdateSit();
        _UpdateMove();
        _UpdateJump();
        _UpdateHammerAttack();
        _UpdateShoot();
    }

    private void _UpdateMove()
    {
        var horizontal = input.GetAxisRaw(TypeAxis.Horizontal);
        // Raw horizontal axis times moveSpeed; for example, an axis of -1 with moveSpeed 3 asks
        // MoveAction for -3.
        _moveAction.Move(horizontal * moveSpeed);
    }

    private void _UpdateSit()
    {
        if (!_sitAction.enabled)
        {
            return;
        }

        var inputVec = input.GetAxisRawVec();
        // Only the direction counts, because the vector is normalized: straight down gives 1 and a
        // down-right diagonal gives about 0.71, so with thresholdKeySit at 0.8 only straight down
        // sits.
        if (-1.0f * inputVec.normalized.y >= thresholdKeySit)
        {
            _sitAction.Sit();
        }
    }

    private void _UpdateJump()
    {
        // Checked every frame, so Jump is called on each frame the button is held, with both
        // speeds passed in.
        if (input.GetButton("Jump"))
        {
            _jumpAction.Jump(jumpSpeedInit, jumpSpeedSustain);
        }
    }

    private void _UpdateHammerAttack()
    {
        if (!_hammerAction.enabled)
        {
            return;
        }

        if (input.GetButtonDown("Attack"))
        {
            _hammerAction.Attack();
        }
    }

    private void _UpdateShoot()
    {
        if (!_shootAction.enabled)
        {
            return;
        }

        // Shoot receives the held state and the full raw axis vector on every frame.
        _shootAction.UpdateShootInput(input.GetButton("Shoot"), input.GetAxisRawVec());
    }

    #endregion Private Functions
}
