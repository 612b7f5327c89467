/*
 * Trigger zone that slows objects with a MoveAction, optionally only the player, adding a rate on
 * entry and removing it on exit.
 */
using UnityEngine;
using ARPG;

public class SlowArea : MonoBehaviour
{
    public bool isOnlyPlayer;
    public float slowRate;

    private void OnTriggerEnter2D(Collider2D inCollider) {
        MoveAction moveAction = _GetTargetMoveAction(inCollider);

        if (moveAction == null) {
            return;
        }

        // Every SlowArea uses the same key "slow_area", and the lambda returns the current
        // slowRate rather than a value copied on entry.
        moveAction.TrySetRate("slow_area", () => {
            return slowRate;
        });
    }
    private void OnTriggerExit2D(Collider2D inCollider) {
        MoveAction moveAction = _GetTargetMoveAction(inCollider);

        if (moveAction == null) {
            return;
        }
        moveAction.UnsetRate("slow_area");
    }
    private MoveAction _GetTargetMoveAction(Collider2D inCollider) {
        var moveAction = Finder.SearchOwner<MoveAction>(inCollider);
        if (moveAction == null) {
            return null;
        }
        if (isOnlyPlayer && moveAction.gameObject.tag != "Player" ) {
            return null;
        }
        return moveAction;
    }
}
