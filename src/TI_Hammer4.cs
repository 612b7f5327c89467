/*
 * Integration test that holding Attack blocks jumping: Jump is pressed 0.2 s into the attack, and
 * the player must still be grounded 0.2 s later.
 */
using System.Collections;
using UnityEngine;

public class TI_Hammer4 : MonoBehaviour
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


        while (!groundChecker.isGround)
            yield return null;

        input.binder.BindButton("Attack");
        yield return new WaitForSeconds(0.2f);
        // HammerAction.isAttacking is one of JumpRestriction's inhibitors, so this press is
        // expected to be refused.
        input.binder.BindButton("Jump");
        yield return new WaitForSeconds(0.2f);

        if (!groundChecker.isGround)
            IntegrationTest.Fail(this.gameObject);

        input.binder.bindAxis = false;
        input.binder.axis = Vector2.right;
        input.binder.ReleaseBindButton("Attack");
        input.binder.ReleaseBindButton("Jump");

        IntegrationTest.Pass(this.gameObject);
    }
}
