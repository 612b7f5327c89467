/*
 * Keyboard jump harness: arrows drive MoveAction unless M has disabled it, Z calls Jump on every
 * held frame for sustained jumps, X calls it once per press, and OnGUI shows the jump and ground
 * states.
 */
using UnityEngine;

public class Test_Jump4 : MonoBehaviour
{
    public MoveAction move;
    public JumpAction jump;

    public float speed = 2;
    public float speedJumpInit = 5;         // InitSpeed
    public float speedJumpSustain = 2;      // SustainSpeed

    bool _disableMove = false;
    GroundChecker _groundChecker;

    void Awake()
    {
        // The ground checker comes from the move object, so the label reflects the jumper only
        // when both fields point at the same object.
        _groundChecker = move.GetComponent<GroundChecker>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.M))
        {
            _disableMove = !_disableMove;
            // Disabling the component stops its Unity update callbacks, and the flag also stops
            // this script's Move calls.
            move.enabled = !_disableMove;
        }

        if (!_disableMove)
        {
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                move.Move((-1f) * speed);
            }
            else if (Input.GetKey(KeyCode.RightArrow))
            {
                move.Move(speed);
            }
            else
            {
                move.Move(0);
            }
        }


        if (Input.GetKey(KeyCode.Z))
        {
            jump.Jump(speedJumpInit, speedJumpSustain);
        }

        if (Input.GetKeyDown(KeyCode.X))
        {
            jump.Jump(speedJumpInit, speedJumpSustain);
        }
    }

    void OnGUI()
    {
        GUILayout.Label("Z: 連続的なJump入力");
        GUILayout.Label("X: 一回入力");
        GUILayout.Label("状態: " + jump.state);
        GUILayout.Label("M: 移動処理無効化: " + _disableMove);
        GUILayout.Label("ground state: " + _groundChecker.state);
    }
}
