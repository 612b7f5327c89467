/*
 * Integration test for moving while sitting. It fails at once if the player is already jumping,
 * then walks right for a second. Next it holds down-right and expects sit with under 0.3 units of
 * travel. Then it holds right alone and expects walk with more than 0.3 units from that same saved
 * position.
 */
using System.Collections;
using UnityEngine;

public class TI_MoveSitJump : MonoBehaviour
{
    public PlayerControler playerControler;

    private void Start()
    {
        StartCoroutine(_ExecCoroutine_Test());
    }

    private IEnumerator _ExecCoroutine_Test()
    {
        InputManager input = Finder.GetManager<InputManager>();
        Animator animator = playerControler.GetComponent<Animator>();

        if (playerControler.GetComponent<JumpAction>().isJumping)
        {
            IntegrationTest.Fail(gameObject);
        }

        yield return new WaitForSeconds(1.0f);

        input.binder.bindAxis = true;
        input.binder.axis = Vector2.right;
        yield return new WaitForSeconds(1.0f);

        //座りがちゃんと２段階になっている事を確認
        Vector3 pos = playerControler.transform.position;
        // pos is taken before down-right is applied, so both distance checks measure from this
        // point.
        input.binder.axis = Vector2.right + Vector2.up * -1.0f;
        yield return new WaitForSeconds(1.0f);

        // The then-branch is empty; only the failing case acts.
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("sit") && Vector3.Distance(pos, playerControler.transform.position) < 0.3f)
        {
        }
        else
        {
            IntegrationTest.Fail(gameObject);
        }

        input.binder.axis = Vector2.right;
        //ちゃんと２段階になっている事を確認
        yield return new WaitForSeconds(1.0f);

        if (animator.GetCurrentAnimatorStateInfo(0).IsName("walk") && Vector3.Distance(pos, playerControler.transform.position) > 0.3f)
        {
            IntegrationTest.Pass(gameObject);
        }
        else
        {
            IntegrationTest.Fail(gameObject);
        }

        // Runs after Pass or Fail to release the axis binding.
        input.binder.bindAxis = false;
    }
}
