/*
 * Moves every object under this one from the EnemyBody layer to BodyOnlyEnemy, and moves them back
 * when a countdown ends.
 */
using UnityEngine;

public class EnemyLayerChanger : MonoBehaviour
{
    public enum State
    {
        Idle,
        TimerOffBody,
    }

    public int enemyBodyLayer { get; private set; }
    public int bodyOnlyEnemyLayer { get; private set; }

    public float offbodyTimer;

    void Awake()
    {
        enemyBodyLayer = LayerMask.NameToLayer("EnemyBody");
        bodyOnlyEnemyLayer = LayerMask.NameToLayer("BodyOnlyEnemy");
    }

    public void OffBodyWithTimer(float inTime)
    {
        _Layer2Layer(enemyBodyLayer, bodyOnlyEnemyLayer);
        offbodyTimer = inTime;
    }

    void _Layer2Layer(int fromLayer, int toLayer)
    {
        var objList = Finder.GetMyAllObject(gameObject);
        foreach (var obj in objList)
        {
            if (obj.layer == fromLayer)
            {
                obj.layer = toLayer;
            }
        }
    }

    void Update()
    {
        // A timer of 0 means idle, so OffBodyWithTimer(0) switches layers without ever switching
        // back. A negative time switches back on the next frame.
        if (offbodyTimer == 0) return;

        // Clamping at 0 makes the restore run exactly once.
        offbodyTimer = Mathf.Max(offbodyTimer - Time.deltaTime, 0);
        if (offbodyTimer <= 0)
        {
            _Layer2Layer(bodyOnlyEnemyLayer, enemyBodyLayer);
        }
    }
}
