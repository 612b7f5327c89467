/*
 * Integration test for attacking just before landing from a running jump. It holds right, jumps,
 * and presses Attack 0.7 s later. After waiting for ground, it fails if the player moves more than
 * 0.3 units in the next 0.5 s while right is still held.
 */
using System.Collections;
using UnityEngine;

public class TI_Hammer2 : MonoBehaviour
{
    public PlayerControler playerControler;

    private void Start()
    {
        StartCoroutine(_ExecCoroutine_Test());
    }

    private IEnumerator _ExecCoroutine_Test()
    {
        var input = Finder.GetManager<InputManager>();
        var groundChecker = playerControler.GetComponent<GroundChecker>();
        var pos = Vector3.zero;

        // 地上までのディレイ
        while (!groundChecker.isGround)
            yield return null;

        // 移動中にジャンプを行う
        input.binder.bindAxis = true;
        input.binder.axis = Vector2.right;
        yield return new WaitForSeconds(0.2f);
        input.binder.BindButton("Jump");

        // 着地ぎわで攻撃を行う
        yield return new WaitForSeconds(0.7f);
        input.binder.BindButton("Attack");

        // 地面にぶつかるまで待つ
        while (!groundChecker.isGround)
            yield return null;

        // 移動しながら攻撃を行い、攻撃中は移動できないことを確認する
        pos = playerControler.transform.position;
        yield return new WaitForSeconds(0.5f);

        if (Vector3.Distance(pos, playerControler.transform.position) > 0.3f)
            IntegrationTest.Fail(this.gameObject);

        // The axis binding is reset and both buttons are released before passing, so no input
        // stays bound after the test.
        input.binder.bindAxis = false;
        input.binder.axis = Vector2.right;

        input.binder.ReleaseBindButton("Jump");
        input.binder.ReleaseBindButton("Attack");

        IntegrationTest.Pass(this.gameObject);
    }
}
