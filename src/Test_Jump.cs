/*
 * Manual jump harness driven from the keyboard each frame: arrows feed MoveAction, M toggles the
 * move component off, Z calls Jump every held frame and X calls it once, while OnGUI shows the
 * jump and ground states.
 */
using UnityEngine;

public class Test_Jump : MonoBehaviour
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
        _groundChecker = move.GetComponent<GroundChecker>();
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.M))
        {
            _disableMove = !_disableMove;
            move.enabled = !_disableMove;
        }

        if (!_disableMove)
        {
            if(Input.GetKey(KeyCode.LeftArrow))
            {
                move.Move((-1f)*speed);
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


        // Calling Jump every held frame makes JumpAction see a hold, so Z gives sustained jumps; X
        // passes one frame, giving the plain jump from the initial speed.
        if(Input.GetKey(KeyCode.Z))
        {
            jump.Jump(speedJumpInit, speedJumpSustain);
        }

        if(Input.GetKeyDown(KeyCode.X))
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
