/*
 * Drives a Rigidbody2D on each physics step from the state of sibling action components.
 * FixedUpdate picks one state by priority (binded, then knockback, then jumping, otherwise
 * normal), and _SetAction marks the first step after a change so each state applies its one-time
 * settings. The normal state branches on the ground checker. On footholds it pushes the body
 * toward a target velocity built from the contact normal; in the air it sets the horizontal
 * velocity directly and keeps the vertical one. Pause stores velocity, gravity scale and the
 * kinematic flag and freezes the body, and UnPause restores them.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class Rigidbody2D_Controler : MonoBehaviour, IPausable
{
    #region Public variables

    /// <summary>
    /// Dead zone for facing: horizontal speeds strictly between -minSize and minSize leave the
    /// facing unchanged.
    /// </summary>
    public float minSize = 0.1f;

    /// <summary>
    /// Snapshot taken by Pause and written back by UnPause; a second Pause without an UnPause
    /// overwrites it with the frozen values.
    /// </summary>
    public Vector3 _beforePauseVelocity;
    public float _beforePauseGravityScale;
    public bool _beforePauseIsKinematic;
    public bool shiftGravity;

    #endregion Public variables

    #region Public Properties

    public Rigidbody2D _rigidbody2D { get; set; }
    public BindedAction _bindedAction { get; private set; }
    public JumpAction _jumpAction { get; private set; }
    public MoveAction _moveAction { get; private set; }
    public GroundChecker _groundChecker { get; private set; }
    public KnockBackAction _knockBackAction { get; private set; }

    // =============== 以下双方向////////////////

    // state アクセサ
    public bool isBinded
    {
        // Each state accessor reads false when its component is absent, so a missing component
        // never selects that state.
        get { return _bindedAction == null ? false : _bindedAction.isBinded; }
    }

    public bool isJumping
    { get { return _jumpAction == null ? false : _jumpAction.isJumping; } }

    public bool isKnockBack
    { get { return _knockBackAction == null ? false : _knockBackAction.isKnockBack; } }

    // speed アクセサ
    public float moveSpeed
    {
        // The speed accessors fall back to neutral values, 0 for speed and 1 for the rates, so
        // multiplying by a rate changes nothing.
        get { return _moveAction == null ? 0.0f : _moveAction.speed; }
    }

    public float moveAdditiveRate
    {
        get { return _moveAction == null ? 1.0f : _moveAction.currentAdditiveRate; }
    }

    public float moveSkyRate
    {
        get { return _moveAction == null ? 1.0f : _moveAction.skyRate; }
    }

    public float verticalSpeed
    {
        // Unlike the other accessors, this reads the body directly and needs Awake to have run.
        get { return _rigidbody2D.velocity.y; }
    }

    public bool isPause { get; private set; }

    // =============== 以下単方向////////////////

    public GroundChecker.State groundState
    {
        // With no GroundChecker the body is treated as being in the air.
        get { return _groundChecker == null ? GroundChecker.State.Sky : _groundChecker.state; }
    }

    #endregion Public Properties

    #region Private Variables

    private DirectionHandler _directionHandler;

    // true の場合Action.Exec内で処理の初回にのみしかさせたい処理を実行する事ができます。
    // ex) 重力の初期設定とか。
    private bool _isFirst;

    /// <summary>
    /// The current state method, run once per FixedUpdate and compared by delegate equality in
    /// _SetAction.
    /// </summary>
    private System.Action _action;

    #endregion Private Variables

    #region Private Function

    // ** debug

    // 現在遷移しているステートのメソッド名を取得して返します。
    public string GetStateName()
    {
        if (_action == null)
        {
            return "no action";
        }

        // The delegate's method name, for example _Exec_Jumping.
        return _action.Method.Name;
    }

    #endregion Private Function

    //--------- 以下付属コンポーネント管理--------------------------

    public void Awake()
    {
        _rigidbody2D = GetComponent<Rigidbody2D>();

        _bindedAction = GetComponent<BindedAction>();
        _jumpAction = GetComponent<JumpAction>();
        _moveAction = GetComponent<MoveAction>();
        _groundChecker = GetComponent<GroundChecker>();
        _directionHandler = GetComponent<DirectionHandler>();
        _knockBackAction = GetComponent<KnockBackAction>();
    }

    #region ステートに応じたFixedUpdateで呼ぶメソッドのやつ

    private void _Exec_Knockback()
    {
        if (_isFirst == true)
        {
            // First step only: the body then flies from the knockback vector under full gravity,
            // with no steering on later steps.
            _rigidbody2D.gravityScale = 1.0f;
            _rigidbody2D.isKinematic = false;
            _rigidbody2D.velocity = _knockBackAction.knockBackVector;
        }
    }

    // 紐付きの処理を担当します。
    private void _Exec_Binded()
    {
        if (_isFirst == true)
        {
            // Kinematic with zero velocity holds the body still until another state takes over.
            _rigidbody2D.isKinematic = true;
            _rigidbody2D.velocity = Vector2.zero;
        }
    }

    private void _Exec_Jumping()
    {
        if (_isFirst == true)
        {
            _rigidbody2D.isKinematic = false;
            _rigidbody2D.gravityScale = 1.0f;
        }

        // Vertical speed carries over between steps; only the horizontal part is rebuilt.
        float velocityY = _rigidbody2D.velocity.y;

        var speed = moveSpeed;

        if (_jumpAction.initJumpSpeedFlg)
        {
            // Cleared so the initial speed replaces the vertical velocity on one step only.
            _jumpAction.initJumpSpeedFlg = false;

            // 初速度に差し替える
            velocityY = _jumpAction.initSpeed;
        }
        else
        {
            // While sustained it adds sustainSpeed per second: with sustainSpeed 10 and a 0.02 s
            // physics step, each step adds 0.2.
            if (_jumpAction.isSustain)
            {
                // キー押し続けで加速ジャンプ。
                velocityY += _jumpAction.sustainSpeed * Time.deltaTime;
            }
        }

        // Horizontal speed is moveSpeed scaled by both rates; for example, speed 4, skyRate 0.5
        // and additive rate 1 give 2.
        _rigidbody2D.velocity = Vector2.right * speed * moveSkyRate * moveAdditiveRate + Vector2.up * velocityY;
        _UpdateDirectionFromVelociry();
    }

    private void _Exec_Normal()
    {
        if (_isFirst == true)
        {
            // The gravity scale is left to the ground-state branch below.
            _rigidbody2D.isKinematic = false;
        }

        switch (groundState)
        {
            case GroundChecker.State.Foothold:
                _MoveFoothold();
                break;

            case GroundChecker.State.Glide:
                // Glide only restores full gravity and leaves the velocity to physics.
                _rigidbody2D.gravityScale = 1.0f;
                break;

            case GroundChecker.State.Sky:
                _MoveSky();
                break;

            case GroundChecker.State.Foothold_LineCast:
                _MoveFoothold_LineCast();
                break;
        }
        _UpdateDirectionFromVelociry();
    }

    private void _SetAction(System.Action inAction)
    {
        // Selecting the state that is already running does not reset _isFirst, so one-time setup
        // runs only on a real change.
        if (_action == inAction)
        {
            return;
        }

        _isFirst = true;
        _action = inAction;
    }

    #endregion ステートに応じたFixedUpdateで呼ぶメソッドのやつ

    private void FixedUpdate()
    {
        // While paused no state runs, and a pending _isFirst stays set until the pause ends.
        if (isPause)
        {
            return;
        }

        // The order sets the priority: a bound body ignores knockback and jumping, and knockback
        // overrides jumping.
        if (isBinded)
        {
            _SetAction(_Exec_Binded);
        }
        else if (isKnockBack)
        {
            _SetAction(_Exec_Knockback);
        }
        else if (isJumping)
        {
            _SetAction(_Exec_Jumping);
        }
        else
        {
            _SetAction(_Exec_Normal);
        }

        if (_action != null)
        {
            _action();
            // Cleared after the state runs, so its first-step block runs exactly once each time
            // the state is entered.
            _isFirst = false;
        }
    }

    // ポーズさせる
    public void Pause()
    {
        _beforePauseVelocity = _rigidbody2D.velocity;
        _beforePauseGravityScale = _rigidbody2D.gravityScale;
        _beforePauseIsKinematic = _rigidbody2D.isKinematic;

        // Zero velocity, zero gravity and kinematic mode together stop physics from moving the
        // body.
        _rigidbody2D.velocity = Vector3.zero;
        _rigidbody2D.gravityScale = 0.0f;
        _rigidbody2D.isKinematic = true;
        isPause = true;
    }

    public void UnPause()
    {
        _rigidbody2D.velocity = _beforePauseVelocity;
        _rigidbody2D.gravityScale = _beforePauseGravityScale;
        _rigidbody2D.isKinematic = _beforePauseIsKinematic;

        isPause = false;
    }

    private void _UpdateDirectionFromVelociry()
    {
        if (_directionHandler == null)
        {
            return;
        }

        //小さい速度の場合向きを変えず硬直する
        if (-1.0f * minSize < _rigidbody2D.velocity.x)
        {
            // Inside the open range (-minSize, minSize) the facing is kept; for example, 0.05 with
            // minSize 0.1 returns here.
            if (_rigidbody2D.velocity.x < minSize)
            {
                return;
            }
        }

        // A velocity of exactly zero gets this far only when minSize is 0 or less, and then
        // neither branch fires.
        if (_rigidbody2D.velocity.x < 0.0f)
        {
            _directionHandler.Left();
        }
        else if (_rigidbody2D.velocity.x > 0.0f)
        {
            _directionHandler.Right();
        }
    }

    private Vector2 _CreateHVec(Vector2 inVecNormal)
    {
        // vecInNormalを９０度左回転させたベクトル(  x',y') = (-y ,x) */

        var left90Vec = new Vector2(-inVecNormal.y, inVecNormal.x);
        var retVec = Vector2.right;

        // 右側と内積のチェックをし方向を調整して返却
        if (Vector2.Dot(left90Vec, Vector2.right) < 0.0f)
        {
            retVec = -left90Vec;
        }

        return retVec;
    }

    private void _MoveFoothold_LineCast()
    {
        _MoveFoothold();
        // Restores full gravity after the plain foothold move, replacing any scale _MoveFoothold
        // set.
        _rigidbody2D.gravityScale = 1.0f;
    }

    private void _MoveSky()
    {
        // In the air the vertical velocity is kept and the horizontal velocity is replaced
        // outright on each step.
        _rigidbody2D.gravityScale = 1.0f;
        _rigidbody2D.velocity = _rigidbody2D.velocity.y * Vector2.up +
                                Vector2.right * moveSpeed * moveSkyRate * moveAdditiveRate;
        _UpdateDirectionFromVelociry();
    }

    private void _MoveFoothold()
    {
        Vector2 vecNormal;

        // Probes the contact on the side of travel, with zero speed counting as right; with no
        // contact this method changes nothing on this step.
        if (!_groundChecker.TryGetContactPoint2D(
                moveSpeed < 0.0f ? ARPG.Common.TypeDirection.Left : ARPG.Common.TypeDirection.Right, out vecNormal))
        {
            return;
        }

        // 地表めり込み防止のために重力設定
        if (moveSpeed == 0.0f)
        {
            // Standing still, zero gravity and zero velocity keep the body at rest on the surface.
            _rigidbody2D.gravityScale = 0.0f;
            _rigidbody2D.velocity = Vector2.zero;
        }
        else
        {
            // A tiny gravity scale keeps a slight downward pull while moving.
            _rigidbody2D.gravityScale = 0.01f;

            var vecDest = _CreateHVec(vecNormal) *
                          moveSpeed * moveAdditiveRate;

            var velocityDiff =
                vecDest - _rigidbody2D.velocity;

            // Force equals mass times velocity change divided by the step, so one step of AddForce
            // roughly reaches vecDest; for example, mass 2, a change of 1 and a 0.02 s step give
            // 100.
            var force = velocityDiff * _rigidbody2D.mass / Time.deltaTime;

            _rigidbody2D.AddForce(force);
        }
        _UpdateDirectionFromVelociry();
    }

    #region デバックGUI関数群

    private void OnGUI()
    {
        if (gameObject.tag == "Player")
        {
            if (_action != null)
            {
            }
        }
    }

    #endregion デバックGUI関数群
}
