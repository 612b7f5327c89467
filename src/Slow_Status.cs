/*
 * Status effect that slows the target's movement. Start registers a rate callback under statusName
 * with MoveAction. Update counts down time, then unsets the rate and destroys the status when time
 * runs out.
 */
using UnityEngine;

/// <summary>
/// スロー
/// 毒、混乱、デバフ
/// </summary>
public class Slow_Status : AdditiveStatus {

    public float slowScaleMove;
    public float time;   // 効果時間

    // プロパティ - Rigidbody2Dの参照
    public Rigidbody2D  _rigidbody2D  { get; private set; }
    public GroundChecker    groundChecker   { get; private set; }
    public MoveAction   moveAction   { get; private set; }

    float _time;

    public override bool EnableAttach(AttackTarget inAttackTarget)
    {
        // One slow is kept per target: if the target already has one, that one's countdown
        // restarts and returning false blocks a second attach.
        var slow = inAttackTarget.GetComponentInChildren<Slow_Status>();

        // アタッチなければ、アタッチして動く
        if(slow == null)
            return true;
        // ある場合は、タイマーリセット
        slow._Reset();

        return false;
    }

    private void _Reset()
    {
        _time = time;
    }

    /// <summary>
    /// startをあんま使って無いがたまに必要
    /// </summary>
    public override void Start()
    {
        base.Start();

        _time = time;

        moveAction = target.GetComponent<MoveAction>();
        groundChecker = target.GetComponent<GroundChecker>();
        _rigidbody2D = target.GetComponent<Rigidbody2D>();

        // 移動速度倍率 設定
        if (moveAction.TrySetRate(statusName, _RateAction)==-1)
        {
            // 移動速度倍率 設定に失敗したら、自己破棄
            DestroyStatus();
        }
    }

    /// <summary>
    /// 移動速度比率 - コールバック
    /// </summary>
    /// <returns></returns>
    private float _RateAction()
    {
        return slowScaleMove;
    }

    private void Update()
    {
        _time -= Time.deltaTime;
        // The effect ends on the first frame the remaining time drops below zero, so a time of 2
        // lasts about two seconds of frames.
        if(_time < 0.0f)
        {
            moveAction.UnsetRate(statusName);
            DestroyStatus();
        }
    }
}
