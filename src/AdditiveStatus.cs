/*
 * Base component for a status effect attached to a target. Setup binds it to an AttackTarget,
 * parents it under that object and registers it there. DestroyStatus unregisters it and destroys
 * its GameObject, unless the target is the player and the player has died. Subclasses override
 * EnableAttach to decide whether a new instance may be attached, and they extend Start.
 */
using UnityEngine;

/// <summary>
/// 追加ステータス
/// 毒、混乱、デバフ
/// </summary>
public class AdditiveStatus : MonoBehaviour {

    [Header("=== Additive Status 設定 ===")]
    public string   statusName;
    public string   animName;

    // プロパティ - 対象になるゲームオブジェクト
    public GameObject   target { get; private set; }

    // プロパティ - 対象の攻撃ターゲット
    public AttackTarget     attackTarget    { get; protected set; }

    public PlayerManager playerManager   { get; private set; }

    /// <summary>
    /// アタッチ可能かどうか
    /// </summary>
    /// <param name="attackTarget"></param>
    /// <returns></returns>
    public virtual bool EnableAttach(AttackTarget attackTarget) { return false; }

    /// <summary>
    /// 1回限り
    /// </summary>
    /// <param name="inAttackTarget"></param>
    public void Setup(AttackTarget inAttackTarget)
    {
        attackTarget = inAttackTarget;
        target = attackTarget.gameObject;
        transform.parent = target.transform;

        attackTarget.AddStatus(this);
    }

    public virtual void Start()
    {
        // When Setup was not called, target is still null, so this component's own GameObject
        // becomes the target and PlayerManager is looked up.
        if(target == null)
        {
            target = gameObject;
            playerManager = Finder.GetManager<PlayerManager>();
        }
    }

    /// <summary>
    /// ステータスを消す
    /// AttackTargetもKnockBackActionも呼ぶのは本来よくないと思うが、
    /// 状態が変な時があるので、ゲーム終了時にエラー回避
    /// </summary>
    public void DestroyStatus()
    {
        // プレイヤーが死亡している場合は、処理を回避
        if(attackTarget != null)
        {
            playerManager = Finder.GetManager<PlayerManager>();
            // Returning here skips both unregistering and Destroy, so the status object stays
            // alive while a dead player is its target.
            if(attackTarget.isPlayer && playerManager.isDied) return;
            attackTarget.RemoveStatus(this);
        }
        Destroy(gameObject);
    }
}
