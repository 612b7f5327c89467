/*
 * Manual jump harness like Test_Jump2 without the bare Rigidbody2D: arrows and Z/X drive the main
 * jumper, N the second JumpAction, and S does nothing. Pressing D starts a logged run in which a
 * coroutine presses Jump once and waits for landing. During the run, every Update and FixedUpdate
 * call writes the jump and ground states to jump.log, and Update skips key handling.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Test_Jump3 : MonoBehaviour
{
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
        if (_abusoluteTest)
        {
            _WriteState("---Update---");
            // Returning here means no keys, D included, are read until the logged run ends.
            return;
        }

        if (Input.GetKeyDown(KeyCode.M))
        {
            _disableMove = !_disableMove;
            move.enabled = !_disableMove;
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

        if (Input.GetKeyDown(KeyCode.S))
        {
        }

        // With && binding tighter than ||, holding N with LeftShift repeats the call each frame,
        // while N alone fires once per press.
        if (Input.GetKey(KeyCode.N) && Input.GetKey(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.N))
        {
            noMoveJumper.Jump(speedJumpInit, speedJumpSustain);
        }

        if (Input.GetKeyDown(KeyCode.X))
        {
            jump.Jump(speedJumpInit, speedJumpSustain);
        }

        if (Input.GetKeyDown(KeyCode.D))
        {
            _abusoluteTest = true;
            // File.CreateText overwrites any earlier jump.log in the working directory.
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
        GUILayout.Label("N: noMoveJumperをジャンプ(+LeftShiftでおしっぱアリ)");
    }

    IEnumerator _ExecCoroutine_AbusoluteTest()
    {
        yield return null;
        yield return null;

        var checker = move.GetComponent<GroundChecker>();
        // A single call is a one-frame press, so the logged jump has no hold and no sustain.
        jump.Jump(speedJumpInit, speedJumpSustain);
        yield return null;
        yield return null;

        while (!checker.isGround)
            yield return null;


        writer.Close();
        // The flag is cleared right after closing, in the same step, so no later _WriteState call
        // writes to the closed writer.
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
        // Before D is pressed the flag is false, so the FixedUpdate logging does nothing.
        if (_abusoluteTest)
        {
            writer.Write(message + "\n");
            writer.Write("jump   state: " + jump.state + "\n");
            writer.Write("ground state: " + _targetGroundCheck.state + "\n");
        }
    }
}
