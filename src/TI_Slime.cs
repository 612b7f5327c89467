/*
 * Slime scenario built on TI_TestBase's ground hook. It waits until the player has received an
 * additive status, then holds the axis to the left until the player is bound. Two frames later, it
 * fails if the player does not face right. It then waits for death and fails if the status list is
 * empty at that moment; otherwise, it passes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TI_Slime : TI_TestBase
{
    protected override IEnumerator _ExecCoroutineGround()
    {
        AttackTarget attackTarget = playerControler.GetComponent<AttackTarget>();
        DeadAction deadAction = playerControler.GetComponent<DeadAction>();
        BindedAction bindedAction = playerControler.GetComponent<BindedAction>();
        DirectionHandler directionHandler = playerControler.GetComponent<DirectionHandler>();


        // Waits for the first status of any kind to be applied to the player.
        while (attackTarget.applyAdditiveStatusList.Count == 0)
        {
            yield return null;
        }

        input.binder.bindAxis = true;

        // -Vector2.right is (-1, 0); holding left while bound must leave the player facing right
        // for the check below to pass.
        input.binder.axis = -Vector2.right;


        while (!bindedAction.isBinded)
        {
            yield return null;
        }

        yield return null;
        yield return null;

        // 右向いているか
        if (!directionHandler.isRight)
        {
            IntegrationTest.Fail(gameObject, "プレイヤーの向きが違います");
        }

        // 死亡したら
        while (!deadAction.isDied)
        {
            yield return null;
        }

        // 死亡以外で異常状態が全部解除されているか
        if (attackTarget.applyAdditiveStatusList.Count == 0)
        {
            IntegrationTest.Fail(gameObject, "死亡時に状態異常が外れています");
        }

        IntegrationTest.Pass(gameObject);

        yield break;
    }
}
