/*
 * Starts a scene change when any collider enters the trigger. It takes control away from the
 * player, keeps the player walking in the configured direction, and asks the SequenceManager to
 * load sceneName at the named position. It then deactivates itself so it fires only once.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class ChangeScene : MonoBehaviour
{
    public string sceneName;
    public string scenePositionName;

    public MoveState moveState;

    public enum MoveState
    {
        Left,
        Right,
        Stop,
    }

    PlayerControler _playerControler;

    void Awake()
    {
        _playerControler = Finder.GetScriptWithTag<PlayerControler>("Player");
    }

    void OnTriggerEnter2D(Collider2D inCollider)
    {
        var sequenceManager = Finder.GetManager<SequenceManager>();
        var playerControler = _playerControler;

        // If no SequenceManager or player was found, nothing happens and the trigger stays active.
        if (sequenceManager == null) return;
        if (playerControler == null) return;

        var moveAction = playerControler.gameObject.GetComponent<MoveAction>();
        var dControl = playerControler.gameObject.GetComponent<DelegatableControl>();
        if(dControl != null)
        {
            dControl.delegated = true;
        }
        if (moveAction != null)
        {
            switch (moveState)
            {
                case MoveState.Left:
                    // Move takes -1, 1 or 0 for left, right or standing still.
                    moveAction.Move(-1);
                    break;
                case MoveState.Right:
                    moveAction.Move(1);
                    break;
                case MoveState.Stop:
                    moveAction.Move(0);
                    break;
            }
        }

        sequenceManager.ChangeScene(sceneName, scenePositionName);
        gameObject.SetActive(false);
    }
}
