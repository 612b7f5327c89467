/*
 * Integration test coroutine for falling. After the player lands, it holds Jump, then binds the
 * stick downward and fails if the player is sitting 0.1 s later. After the next landing it
 * releases Jump, binds the stick right, and a second later expects the animator's layer 0 to be in
 * fall_loop before calling Pass.
 */
using System.Collections;
using UnityEngine;

public class TI_Fall : MonoBehaviour
{
    public PlayerControler playerControler;

    private void Start()
    {
        StartCoroutine(_ExecCoroutine_Test());
    }

    private IEnumerator _ExecCoroutine_Test()
    {
        InputManager input = Finder.GetManager<InputManager>();
        SitAction sitAction = playerControler.GetComponent<SitAction>();
        Animator animator = playerControler.GetComponent<Animator>();

        while (!playerControler.GetComponent<GroundChecker>().isGround)
        {
            yield return null;
        }

        // Input comes through the InputManager's binder, not from real devices.
        input.binder.BindButton("Jump");

        yield return new WaitForSeconds(0.1f);

        input.binder.bindAxis = true;
        // Down is bound 0.1 s after Jump, while the player is expected to be in the air.
        input.binder.axis = Vector2.up * -1.0f;

        //落下速度に座りが反映されてないことを確認
        { yield return new WaitForSeconds(0.1f); }

        if (sitAction.isSitting)
        {
            IntegrationTest.Fail(gameObject);
        }

        while (!playerControler.GetComponent<GroundChecker>().isGround)
        {
            yield return null;
        }

        //フリーフォール演出を確認
        input.binder.ReleaseBindButton("Jump");
        input.binder.axis = Vector2.right;

        { yield return new WaitForSeconds(1.0f); }

        // Checks layer 0 of the animator by state name.
        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("fall_loop"))
        {
            IntegrationTest.Fail(gameObject);
        }

        IntegrationTest.Pass(gameObject);
    }
}
