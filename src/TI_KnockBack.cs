/*
 * Test stub that only binds the stick fully right and yields once; it never reports pass or fail.
 */
using System.Collections;
using UnityEngine;

public class TI_KnockBack : MonoBehaviour
{
    public PlayerControler playerControler;

    private void Start()
    {
        StartCoroutine(_ExecCoroutine_Test());
    }

    private IEnumerator _ExecCoroutine_Test()
    {
        InputManager input = Finder.GetManager<InputManager>();
        input.binder.bindAxis = true;
        input.binder.axis = Vector2.right;


        yield return null;
    }
}
