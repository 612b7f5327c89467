/*
 * Tracks and sets which way a character faces by turning its y rotation between 0 and 180 degrees.
 * defaultIsLeft swaps which angle means right. bindDireciton locks the facing against Left, Right
 * and Inverse.
 */
using UnityEngine;

public class DirectionHandler : MonoBehaviour
{
    [Tooltip("左向きがデフォルトのキャラクターの場合にチェックします")]
    public bool defaultIsLeft;

    public bool bindDireciton { get; set; }
    public bool isRight { get; private set; }

    void Awake()
    {
        isRight = true;
        // The starting facing comes from the scene rotation: y 0 faces right and y 180 faces left,
        // inverted when defaultIsLeft is set. For example, defaultIsLeft with y 0 starts facing
        // left.
        if (transform.eulerAngles.y == 180)
        {
            isRight = false;
        }

        if (defaultIsLeft)
        {
            isRight = !isRight;
        }
    }

    public void Left()
    {
        if (bindDireciton) return;

        isRight = false;
        if (!defaultIsLeft)
        {
            _SetRotY(180f);
        }
        else
        {
            _SetRotY(0f);
        }
    }

    public void Right()
    {
        if (bindDireciton) return;

        isRight = true;
        if (!defaultIsLeft)
        {
            _SetRotY(0f);
        }
        else
        {
            _SetRotY(180f);
        }
    }

    public void Inverse()
    {
        if (bindDireciton) return;

        if (isRight) Left();
        else Right();
    }

    void _SetRotY(float value)
    {
        var rot = transform.eulerAngles;
        rot.y = value;
        transform.eulerAngles = rot;
    }
}
