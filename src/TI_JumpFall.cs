/*
 * Integration test that a jump request made while falling off a ledge is ignored. It walks left
 * until the ground checker loses ground and falls for 1 s. It then calls Jump once and fails if
 * isJumping is ever true over the next 2 s.
 */
using UnityEngine;
using System.Collections;

public class TI_JumpFall : MonoBehaviour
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
        // 地上に行くまで待機
        while (!_groundChecker.isGround)
            yield return null;

        // 移動して、落下するまで待機
        _moveAction.Move(-2f);
        yield return null;
        while (_groundChecker.isGround)
            yield return null;

        yield return new WaitForSeconds(1f);

        // ジャンプして落下中であるにも関わらず、
        // ジャンプが入力されていないことを確認する
        _jumpAction.Jump(2f, 3f);
        yield return null;

        var time = 0f;
        while (time < 2f)
        {
            yield return null;
            time += Time.deltaTime;

            if (_jumpAction.isJumping)
            {
                IntegrationTest.Fail(this.gameObject);
            }
        }

        IntegrationTest.Pass(this.gameObject);
    }
}
