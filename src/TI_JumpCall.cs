/*
 * Integration test for a full jump. Once grounded it waits, holds Jump while timing it, checks
 * jump_up_start, waits until vertical velocity turns negative to check fall_start, and then checks
 * stand. It then releases Jump, holds down until sit, and presses Jump again to check that the
 * player neither rises nor leaves sit. Update adds up the jump timer that OnGUI shows.
 */
using System.Collections;
using UnityEngine;

public class TI_JumpCall : MonoBehaviour
{
    public PlayerControler playerControler;

    private float _timeJump;

    private bool _startTimer;

    private void Start()
    {
        StartCoroutine(_ExecCoroutine_Test());
    }

    private IEnumerator _ExecCoroutine_Test()
    {
        InputManager input = Finder.GetManager<InputManager>();
        Animator animator = playerControler.GetComponent<Animator>();
        var rigidbody2D = playerControler.GetComponent<Rigidbody2D>();

        while (!playerControler.GetComponent<GroundChecker>().isGround)
        {
            yield return null;
        }

        {
            yield return new WaitForSeconds(0.5f);
        }

        input.binder.BindButton("Jump");
        // Timing starts when Jump is bound and stops after the stand check, so the label shows
        // roughly how long Jump was held.
        _timeJump = 0.0f;
        _startTimer = true;

        //行動しはじめ～
        { yield return new WaitForSeconds(0.1f); }

        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("jump_up_start"))
        {
            IntegrationTest.Fail(gameObject);
        }

        // Loops while vertical velocity is zero or above, so it ends at the first frame of
        // downward motion.
        while (rigidbody2D.velocity.y >= 0.0f)
        {
            yield return null;
        }

        { yield return null; }
        { yield return null; }

        // Checked two frames after vertical velocity drops below zero.
        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("fall_start"))
        {
            IntegrationTest.Fail(gameObject);
        }

        { yield return new WaitForSeconds(1.5f); }

        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("stand"))
        {
            IntegrationTest.Fail(gameObject);
        }

        _startTimer = false;

        input.binder.ReleaseBindButton("Jump");

        { yield return new WaitForSeconds(0.2f); }

        input.binder.bindAxis = true;
        input.binder.axis = Vector2.up * -1.0f;

        while (!animator.GetCurrentAnimatorStateInfo(0).IsName("sit"))
        {
            yield return null;
        }

        input.binder.BindButton("Jump");
        { yield return new WaitForSeconds(0.2f); }

        // Allows an upward speed of up to 0.1 while sitting.
        if (rigidbody2D.velocity.y > 0.1f)
        {
            IntegrationTest.Fail(gameObject);
        }

        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("sit"))
        {
            IntegrationTest.Fail(gameObject);
        }
        input.binder.ReleaseBindButton("Jump");
        // Releases both bound inputs before reporting.
        input.binder.bindAxis = false;

        IntegrationTest.Pass(gameObject);
    }

    private void Update()
    {
        if (_startTimer)
        {
            _timeJump += Time.deltaTime;
        }
    }

    private void OnGUI()
    {
        GUILayout.Label("jump time: " + _timeJump);
    }
}
