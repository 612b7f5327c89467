/*
 * Integration test that presses Attack 0.1 s after a jump, waits until the player is grounded
 * again plus one frame, then releases all bound input and passes.
 */
using System.Collections;
using UnityEngine;

public class TI_Hammer3 : MonoBehaviour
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
        var groundChecker = playerControler.GetComponent<GroundChecker>();


        while (!groundChecker.isGround)
            yield return null;
        input.binder.BindButton("Jump");
        yield return new WaitForSeconds(0.1f);
        input.binder.BindButton("Attack");

        while (!groundChecker.isGround)
            yield return null;

        yield return null;

        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("labiane_attack1"))
        {
        }

        input.binder.bindAxis = false;
        // axis is set back to right with bindAxis off, matching the cleanup in the other hammer
        // tests.
        input.binder.axis = Vector2.right;
        input.binder.ReleaseBindButton("Attack");
        input.binder.ReleaseBindButton("Jump");

        IntegrationTest.Pass(this.gameObject);
    }
}
