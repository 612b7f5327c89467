/*
 * Manual jump harness that compares three jumpers. Arrows and Z/X drive the main MoveAction and
 * JumpAction, S sets a bare Rigidbody2D's velocity directly, and N jumps a second JumpAction. D
 * starts a logged run: a coroutine presses Jump once and waits for landing. Meanwhile Update and
 * FixedUpdate write the jump and ground states to jump.log on every call, and key handling is
 * skipped.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Test_Jump2 : MonoBehaviour
{
    public Rigidbody2D simpleJumper; // 移動も制限もないテスト
    public JumpAction noMoveJumper; // 移動を伴わないテスト
    public MoveAction move;
    public JumpAction jump;

    public float speed = 2;
    public float speedJumpInit = 5;         // InitSpeed
    public float speedJumpSustain = 2;      // SustainSpeed

    bool _disableMove = false;
    StreamWriter writer;
    bool _abusoluteTest = false;
    GroundChecker _targetGroundCheck;

    void Update()
    {
        if(_abusoluteTest)
        {
            _WriteState("---Update---");
            return;
        }

        if (Input.GetKeyDown(KeyCode.M))
        {
            _disableMove = !_disableMove;
            move.enabled = !_disableMove;
            // Resetting gravityScale to 1 on each toggle puts the moving body back on normal
            // gravity.
            move.GetComponent<Rigidbody2D>().gravityScale = 1f;
        }

        if (!_disableMove)
        {
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                move.Move((-1f) * speed);
            }
            else if (Input.GetKey(KeyCode.RightArrow))
            {
                move.Move(speed);
            }
            else
            {
                move.Move(0);
            }
        }

        if (Input.GetKey(KeyCode.Z))
        {
            jump.Jump(speedJumpInit, speedJumpSustain);
        }

        if(Input.GetKeyDown(KeyCode.S))
        {
            simpleJumper.velocity = Vector2.up * speedJumpInit;
        }

        // && binds tighter than ||, so N held with LeftShift calls Jump every frame, while N alone
        // calls it on its first frame.
        if(Input.GetKey(KeyCode.N) && Input.GetKey(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.N))
        {
            noMoveJumper.Jump(speedJumpInit, speedJumpSustain);
        }

        if (Input.GetKeyDown(KeyCode.X))
        {
            jump.Jump(speedJumpInit, speedJumpSustain);
        }

        if(Input.GetKeyDown(KeyCode.D))
        {
            _abusoluteTest = true;
            // The log path is relative to the working directory, and File.CreateText replaces any
            // earlier log there.
            writer = File.CreateText("./jump.log");
            _targetGroundCheck = jump.GetComponent<GroundChecker>();

            StartCoroutine(_ExecCoroutine_AbusoluteTest());
        }
    }

    void OnGUI()
    {
        GUILayout.Label("Z: 連続的なJump入力");
        GUILayout.Label("X: 一回入力");
        GUILayout.Label("状態: " + jump.state);
        GUILayout.Label("M: 移動処理無効化: " + _disableMove);
        GUILayout.Label("テスト中: " + _abusoluteTest);
        GUILayout.Label("D: Oneボタンテスト" + _abusoluteTest);
        GUILayout.Label("S: SimpleJumperをジャンプ");
        GUILayout.Label("N: noMoveJumperをジャンプ(+LeftShiftでおしっぱアリ)");
    }

    IEnumerator _ExecCoroutine_AbusoluteTest()
    {
        yield return null;
        yield return null;

        // Landing is read from the move object's checker, while the log reads the jump object's
        // checker.
        var checker = move.GetComponent<GroundChecker>();
        jump.Jump(speedJumpInit, speedJumpSustain);
        yield return null;
        yield return null;

        while (!checker.isGround)
            yield return null;


        // Closing and clearing the flag happen in one coroutine step, so no Update or FixedUpdate
        // can write to the closed writer.
        writer.Close();
        _abusoluteTest = false;
    }

    void OnDestroy()
    {
        // A test still waiting for landing closes its log here, as its coroutine ends with the object.
        if (_abusoluteTest) writer.Close();
    }

    void FixedUpdate()
    {
        _WriteState("---FixedUpdate---");
    }

    void _WriteState(string message)
    {
        if (_abusoluteTest)
        {
            writer.Write(message + "\n");
            writer.Write("jump   state: " + jump.state + "\n");
            writer.Write("ground state: " + _targetGroundCheck.state + "\n");
        }
    }
}
