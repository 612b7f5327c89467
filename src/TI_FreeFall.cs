/*
 * Integration test that waits one frame and then expects the player's animator to be in
 * fall_start. Meanwhile Update keeps the camera on the player's x and y at the camera's own depth.
 */
using System.Collections;
using UnityEngine;

public class TI_FreeFall : MonoBehaviour
{
    public PlayerControler playerControler;
    public Camera cameraFollow;

    private void Start()
    {
        StartCoroutine(_ExecCoroutine_Test());
    }

    private IEnumerator _ExecCoroutine_Test()
    {
        // The check runs one frame after Start, not inside Start.
        yield return null;

        Animator animator = playerControler.GetComponent<Animator>();

        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("fall_start"))
        {
            IntegrationTest.Fail(gameObject);
        }

        IntegrationTest.Pass(gameObject);
    }

    private void Update()
    {
        cameraFollow.transform.position = new Vector3(playerControler.transform.position.x, playerControler.transform.position.y, cameraFollow.transform.position.z);
    }
}
