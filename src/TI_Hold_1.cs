/*
 * Integration test that checks a zombie is in its hold_walk state after one second. It then forces
 * left input for a few frames, releases it, checks the state again and passes.
 */
using UnityEngine;
using System.Collections;

public class TI_Hold_1 : TI_TestBase
{
    public GameObject zombie;


    protected override IEnumerator _ExecCoroutineGround()
    {
        Animator zombieAnimator = zombie.GetComponent<Animator>();

        // 1秒待つ - ゾンビが捕まえるのを
        yield return new WaitForSeconds(1.0f);
        // アニメーション確認
        if (!zombieAnimator.GetCurrentAnimatorStateInfo(0).IsName("hold_walk"))
        {
            IntegrationTest.Fail(gameObject);
        }

        // 入力
        input.binder.bindAxis = true;
        // The axis is held left through the input binder for five single frames and then 0.3
        // seconds before it is released.
        input.binder.axis = Vector2.left;
        _LocalBreak();
        yield return null;
        _LocalBreak();
        yield return null;
        _LocalBreak();
        yield return null;
        _LocalBreak();
        yield return null;
        _LocalBreak();
        yield return null;
        _LocalBreak();
        yield return new WaitForSeconds(0.3f);

        // 入力解除
        input.binder.axis = Vector2.zero;
        input.binder.bindAxis = false;

        // アニメーション確認
        if (!zombieAnimator.GetCurrentAnimatorStateInfo(0).IsName("hold_walk"))
        {
            _LocalBreak();
            IntegrationTest.Fail(gameObject);
        }

        yield return null;


        // テストパス結果
        IntegrationTest.Pass(gameObject);
    }


    private void _LocalBreak()
    {

    }
}
