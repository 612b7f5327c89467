/// <summary>
/// フラグの種類
/// Guess: only Stage is named by the code; the kind that persists is called Global here.
/// </summary>
public enum FlagType
{
    Stage,  // ステージごとにリセットされる
    Global, // 保存され続ける
}
