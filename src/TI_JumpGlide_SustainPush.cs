/*
 * Integration test. From the ground, jump is pressed every frame for three seconds, and isJumping
 * must be false after each frame. A single true result fails the test.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class TI_JumpGlide_SustainPush : MonoBehaviour
{
    GroundChecker _groundChecker;

    JumpAction _jumpAction;

    void Awake()
    {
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

        float time = 0f;
        while(time < 3f)
        {
            _jumpAction.Jump(2f, 3f);

            yield return null;
            if(_jumpAction.isJumping)
            {
                IntegrationTest.Fail(gameObject);
            }

            time += Time.deltaTime;
        }

        IntegrationTest.Pass(gameObject);
    }
}
