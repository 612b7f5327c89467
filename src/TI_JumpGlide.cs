/*
 * Integration test. From the ground the object moves left and jumps, then keeps pressing jump
 * every frame while airborne, and it must report a glide when it leaves the Sky state. After one
 * more jump press, a second of moving left must never set isJumping, or the test fails.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class TI_JumpGlide : MonoBehaviour
{
    GroundChecker _groundChecker;

    MoveAction _moveAction;

    JumpAction _jumpAction;

    void Awake()
    {
        _moveAction = GetComponent<MoveAction>();
        _jumpAction = GetComponent<JumpAction>();
        _groundChecker = GetComponent<GroundChecker>();
    }

    void Start()
    {
        StartCoroutine(_ExecCoroutine_Test());
    }

    IEnumerator _ExecCoroutine_Test()
    {
        while(_groundChecker.isGround == false) yield return null;

        _moveAction.Move(-2f);
        _jumpAction.Jump(5f, 3f);

        // Two frames pass so the ground checker can register leaving the ground before the Sky
        // loop starts.
        yield return null;

        yield return null;

        while(_groundChecker.state == GroundChecker.State.Sky)
        {
            _moveAction.Move(-2f);
            _jumpAction.Jump(2f, 3f);

            yield return null;
        }

        if(_groundChecker.isGlide == false)
        {
            IntegrationTest.Fail(gameObject);
            yield break;
        }

        _jumpAction.Jump(2f, 3f);

        float time = 0f;
        while(time < 1f)
        {
            yield return null;
            time += Time.deltaTime;

            _moveAction.Move(-2f);
            if(_jumpAction.isJumping)
            {
                IntegrationTest.Fail(gameObject);
            }
        }

        IntegrationTest.Pass(gameObject);
    }
}
