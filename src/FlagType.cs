/// <summary>
/// フラグの種類
/// </summary>
public enum FlagType
{
    Stage,  // ステージごとにリセットされる
    Global, // 保存され続ける
}
