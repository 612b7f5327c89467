/*
 * Integration test that waits for the player to die, then drives a repeating input cycle every 0.2
 * s: right, neutral, attack press, attack release. It records whether the player's KnockBackAction
 * reports a knock back within 3 seconds.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 「持ち」の、ヒットストップと、ノックバック処理のテスト
/// </summary>
public class TI_Zombie_HoldInput : TI_TestBase
{
    public GameObject zombie;
    
    protected override IEnumerator _ExecCoroutineGround()
    {
        // バインド
        input.binder.bindAxis = true;


        IEnumerator ie = null;
        var knockBackAction = playerControler.GetComponent<KnockBackAction>();

        // Counts down by deltaTime in the loop below; reaching 0 ends the input loop.
        float timer = 3.0f;  // 3秒間で切れる

        // The enumerator is only created here, and its actions run when the loop below calls
        // MoveNext, so no input is sent while waiting for the death.
        ie = _ExecManyInput(0.2f, new System.Action[]
        {
            ()=>{ input.binder.axis = new Vector2(1.0f, 0.0f);  },
            ()=>{ input.binder.axis = new Vector2(0.0f, 0.0f); },
            ()=>{ input.binder.BindButton("Attack"); },
            ()=>{ input.binder.ReleaseBindButton("Attack"); },

            ()=>{ input.binder.axis = new Vector2(1.0f, 0.0f);  },
            ()=>{ input.binder.axis = new Vector2(0.0f, 0.0f); },
            ()=>{ input.binder.BindButton("Attack"); },
            ()=>{ input.binder.ReleaseBindButton("Attack"); },

            ()=>{ input.binder.axis = new Vector2(1.0f, 0.0f);  },
            ()=>{ input.binder.axis = new Vector2(0.0f, 0.0f); },
            ()=>{ input.binder.BindButton("Attack"); },
            ()=>{ input.binder.ReleaseBindButton("Attack"); },

            ()=>{ input.binder.axis = new Vector2(1.0f, 0.0f);  },
            ()=>{ input.binder.axis = new Vector2(0.0f, 0.0f); },
            ()=>{ input.binder.BindButton("Attack"); },
            ()=>{ input.binder.ReleaseBindButton("Attack"); },

            ()=>{ input.binder.axis = new Vector2(1.0f, 0.0f);  },
            ()=>{ input.binder.axis = new Vector2(0.0f, 0.0f); },
            ()=>{ input.binder.BindButton("Attack"); },
            ()=>{ input.binder.ReleaseBindButton("Attack"); },

            ()=>{ input.binder.axis = new Vector2(1.0f, 0.0f);  },
            ()=>{ input.binder.axis = new Vector2(0.0f, 0.0f); },
            ()=>{ input.binder.BindButton("Attack"); },
            ()=>{ input.binder.ReleaseBindButton("Attack"); },

            ()=>{ input.binder.axis = new Vector2(1.0f, 0.0f);  },
            ()=>{ input.binder.axis = new Vector2(0.0f, 0.0f); },
            ()=>{ input.binder.BindButton("Attack"); },
            ()=>{ input.binder.ReleaseBindButton("Attack"); },
        });

        // プレイヤーが死ぬまで待つ
        for (; !playerControler.GetComponent<DeadAction>().isDied;)
            yield return null;

        // 押している間、繰り返される。
        bool isKnockBackHappend = false;
        // Each pass advances the input enumerator one step and then yields a frame, so at most one
        // action fires per frame; the loop ends on timeout or knock back, since the enumerator
        // does not finish without an endAction.
        for (; ie.MoveNext() && timer>0.0f;)
        {
            yield return null;
            // 時間切れ
            timer = Mathf.Max(0.0f, timer - Time.deltaTime);
            
            // ノックバック受け取り
            if (knockBackAction.isKnockBack)
            {
                isKnockBackHappend = true;
                Debug.Log("exec knock back");
                break;
            }
        }

        // 1秒待つ
        yield return new WaitForSeconds(1.0f);

        // The result is judged one second after the loop ends.
        if(!isKnockBackHappend)
        {
            IntegrationTest.Fail(gameObject, "ノックバックが発生しませんでした");
        }

        // テストパス結果
        IntegrationTest.Pass(gameObject);

        yield break;
    }
}
