namespace Conditional.Status
{
    /// <summary>
    /// チェックするステータスの種類（CheckerFactoryがチェッカーを選ぶ）
    /// </summary>
    public enum CheckType
    {
        IsDead,             // 死んでいるか
        IsDamaged,          // ダメージ中か
        IsBoolLabel,        // boolラベル
        IsBinded,           // バインドされているか
        IsDeadAnimation,    // 死亡アニメーション中か
        IsActive,           // アクティブか
    }
}
