/*
 * Once setup finishes, holds the input axis to the right through InputManager's binder, calls
 * BindButton("Jump"), and then ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Test_DeepForest2 : Test_Base 
{

    public override IEnumerator _ExecCoroutine_Test()
    {
        var input = Finder.GetManager<InputManager>();

        input.binder.bindAxis = true;
        // Vector2.right is (1, 0); the axis stays bound after the coroutine ends.
        input.binder.axis = Vector2.right;
        input.binder.BindButton("Jump");

        yield return null;
    }
}
