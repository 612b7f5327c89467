/*
 * Integration test coroutine for the hammer. Once the player is grounded, it drives InputManager's
 * binder through three steps: holding Attack, then Jump followed by Attack, then a rightward axis
 * with Attack. It checks the player and hammer animator states, and checks that the player stays
 * nearly still while attacking. Each check calls IntegrationTest.Fail, and reaching the end calls
 * Pass.
 */
using System.Collections;
using UnityEngine;

public class TI_Hammer : MonoBehaviour
{
    public PlayerControler playerControler;

    private void Start()
    {
        StartCoroutine(_ExecCoroutine_Test());
    }

    private IEnumerator _ExecCoroutine_Test()
    {
        var input = Finder.GetManager<InputManager>();
        var animator = playerControler.GetComponent<Animator>();
        var hammerAction = playerControler.GetComponent<HammerAction>();

        var groundChecker = playerControler.GetComponent<GroundChecker>();

        var pos = Vector3.zero;

        // 地上までのディレイ
        while (!groundChecker.isGround)
            yield return null;

        // 攻撃ボタンを押しているとき常に攻撃
        input.binder.BindButton("Attack");
        Debug.Log("bindbuton");
        // Two frames let the animators enter their attack states before they are checked.
        yield return null;
        yield return null;

        Debug.Log("check");
        // 直立
        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("labiane_attack1"))
            IntegrationTest.Fail(this.gameObject);

        if (!hammerAction.hammerAnimator.GetCurrentAnimatorStateInfo(0).IsName("marrylborn_stand"))
        {
            // Debug.Break pauses the editor so the wrong hammer state can be inspected.
            Debug.Break();
            IntegrationTest.Fail(this.gameObject);
        }

        // 一定時間経過後、武器を下す
        yield return new WaitForSeconds(1.5f);
        input.binder.ReleaseBindButton("Attack");
        yield return null;

        // 空中で攻撃を行う
        input.binder.BindButton("Jump");
        yield return new WaitForSeconds(0.3f);
        input.binder.BindButton("Attack");
        yield return new WaitForSeconds(0.1f);

        // 空中攻撃に変わっていることを確認する
        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("labiane_jump_attack"))
            IntegrationTest.Fail(this.gameObject);
        if (!hammerAction.hammerAnimator.GetCurrentAnimatorStateInfo(0).IsName("marrylborn_sky"))
            IntegrationTest.Fail(this.gameObject);

        // 地面にぶつかるまで待つ
        yield return new WaitForSeconds(1.5f);
        // Waiting for isAttacking to clear makes the next step start from an idle hammer.
        while (hammerAction.isAttacking)
            yield return null;

        input.binder.ReleaseBindButton("Attack");
        input.binder.ReleaseBindButton("Jump");

        // 移動しながら攻撃を行い、攻撃中は移動できないことを確認する
        yield return new WaitForSeconds(0.2f);

        input.binder.bindAxis = true;
        input.binder.axis = Vector2.right;
        yield return new WaitForSeconds(0.5f);
        input.binder.BindButton("Attack");
        pos = playerControler.transform.position;
        yield return new WaitForSeconds(0.5f);

        // More than 0.3 units of travel in the 0.5 s after pressing Attack means the attack did
        // not stop movement.
        if (Vector3.Distance(pos, playerControler.transform.position) > 0.3f)
            IntegrationTest.Fail(this.gameObject);

        input.binder.ReleaseBindButton("Attack");
        input.binder.bindAxis = false;
        yield return new WaitForSeconds(0.2f);

        IntegrationTest.Pass(this.gameObject);
    }
}
