/*
 * Integration test that presses Jump during a grounded attack. It then watches for 2 s and fails
 * on any frame where the ground checker's isFoothold flag is false.
 */
using System.Collections;
using UnityEngine;

public class TI_Hammer5 : MonoBehaviour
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
        input.binder.BindButton("Jump");
        yield return new WaitForSeconds(0.2f);

        var time = 0f;
        while (time < 2f)
        {
            // Time is added before the check, so the first frame is checked too and the loop
            // covers about 2 s of frames.
            time += Time.deltaTime;

            if (!groundChecker.isFoothold)
                IntegrationTest.Fail(this.gameObject);

            yield return null;
        }

        input.binder.bindAxis = false;
        input.binder.axis = Vector2.right;
        input.binder.ReleaseBindButton("Attack");
        input.binder.ReleaseBindButton("Jump");

        IntegrationTest.Pass(this.gameObject);
    }
}
