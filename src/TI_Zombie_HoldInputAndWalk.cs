/*
 * Integration test that runs two rounds, each cycling right, neutral, attack press and attack
 * release inputs until a knock back or a shared 3 second timer runs out. Each round then holds
 * right for 1.5 s and fails if the zombie is back in its stand state.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 「持ち」
/// ジャンプしてる間は、掴みはとまる処理のテストをする
/// </summary>
public class TI_Zombie_HoldInputAndWalk : TI_TestBase
{
    public GameObject zombie;

    protected override IEnumerator _ExecCoroutineGround()
    {
        // バインド
        input.binder.bindAxis = true;

        IEnumerator ie = null;
        var knockBackAction = playerControler.GetComponent<KnockBackAction>();
        Animator zombieAnimator = zombie.GetComponent<Animator>();

        // The timer is shared by both rounds, so the second round gets only what the first left;
        // once the timer is 0, the inner loop stops after one more enumerator step.
        float timer = 3.0f;  // 3秒

        ie = _ExecManyInput(0.2f, new System.Action[]
        {
            ()=>{ input.binder.axis = new Vector2(1.0f, 0.0f);  },    // 入力する
            ()=>{ input.binder.axis = new Vector2(0.0f, 0.0f); },     // 入力しない
            ()=>{ input.binder.BindButton("Attack"); },                  // 攻撃ボタン押す
            ()=>{ input.binder.ReleaseBindButton("Attack"); },           // 攻撃ボタン離す
        });

        for(int i=0;i<2;++i)
        {
            // ノックバックを受けるか時間切れまで入力を繰り返す
            for (; ie.MoveNext() && timer>0.0f;)
            {
                yield return null;
                timer = Mathf.Max(0.0f, timer - Time.deltaTime);    // 時間切れ

                // ノックバック受け取り
                if (knockBackAction.isKnockBack)
                    break;
            }

            // 攻撃ボタンはなす
            input.binder.ReleaseBindButton("Attack");

            // 右へ押す
            input.binder.axis = Vector2.right;

            // 1.5秒待つ
            yield return new WaitForSeconds(1.5f);

            // 噛みつきアニメーションになっているか
            if (zombieAnimator.GetCurrentAnimatorStateInfo(0).IsName("stand"))
            {
                IntegrationTest.Fail(gameObject, "噛みつきアニメーションになっていません");
            }
        }

        // テストパス結果
        IntegrationTest.Pass(gameObject);
        yield break;
    }
}
