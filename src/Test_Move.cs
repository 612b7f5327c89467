/*
 * Manual test harness that drives MoveAction from the arrow keys and shows the commanded speed and
 * the measured velocity on screen.
 */
using UnityEngine;

public class Test_Move : MonoBehaviour
{
    public MoveAction move;

    string _code;

    Vector2 _speedVector;

    Vector2 _positionOld;

    int _indexArraySpeed;

    readonly float [] _arraySpeed =
    {
    0.0f,
    0.5f,
    1.0f,
    1.5f,
    2.0f,
    };

    void Awake()
    {
        _positionOld = this.transform.position;
        // The speed starts at 1.5. Each S press steps it up, and it wraps from 2.0 back to 0.0.
        _indexArraySpeed = 3;
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.S))
        {
            _indexArraySpeed += 1;
            if(_indexArraySpeed >= _arraySpeed.Length) _indexArraySpeed = 0;
        }

        var rate = 0f;
        if(Input.GetKey(KeyCode.LeftArrow))
        {
            _code = "左";
            rate = -1f;
        }
        else if(Input.GetKey(KeyCode.RightArrow))
        {
            _code = "右";
            rate = 1f;
        }
        else
        {
            _code = "なし";
        }

        // With no arrow key held the rate is 0, so Move is still called every frame, with zero
        // speed.
        move.Move(rate * _arraySpeed[_indexArraySpeed]);
    }

    void OnGUI()
    {
        GUILayout.Label ("(S): " + _arraySpeed[_indexArraySpeed]);
        GUILayout.Label ("入力: " + _code);
        GUILayout.Label ("速度: " + _speedVector);
        GUILayout.Label ("速さ: " + _speedVector.magnitude);
    }

    void FixedUpdate()
    {
        // The measured velocity is the position change per physics step. For example, 0.03 units
        // over 0.02 seconds gives 1.5.
        _speedVector = ((Vector2)move.transform.position - _positionOld) / Time.deltaTime;
        _positionOld = move.transform.position;
    }
}
