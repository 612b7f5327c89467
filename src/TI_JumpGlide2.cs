/*
 * Integration test. The object walks left until it is off the ground. Then isJumping must stay
 * false over one second with no input and over one second of pressing jump every frame. Any frame
 * where it is true fails the test, and the test passes after both phases.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class TI_JumpGlide2 : MonoBehaviour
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

        // Move is called every frame while the object is grounded, and the loop ends on the first
        // frame that isGround is false.
        while(_groundChecker.isGround)
        {
            _moveAction.Move(-2f);
            yield return null;
        }

        float time = 0f;
        while(time < 1f)
        {
            yield return null;

            time += Time.deltaTime;
            if(_jumpAction.isJumping)
            {
                IntegrationTest.Fail(gameObject);
            }
        }

        time = 0f;
        while(time < 1f)
        {
            _jumpAction.Jump(2f, 3f);

            yield return null;
            time += Time.deltaTime;
            if(_jumpAction.isJumping)
            {
                IntegrationTest.Fail(gameObject);
            }
        }

        IntegrationTest.Pass(gameObject);
    }
}
