/// <summary>
/// 設定できるボタン。The order follows the rows of SaveData.arrayDefaultKeyCode and the names are
/// the InputBind button labels.
/// </summary>
public enum InputValue
{
    Attack,
    Jump,
    Shoot,
    Pause,
}
