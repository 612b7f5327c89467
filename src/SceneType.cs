/// <summary>
/// シーンの種類。InGame でなければ InGame 用の初期化は行われない
/// </summary>
public enum SceneType
{
    Title,
    InGame,
}
