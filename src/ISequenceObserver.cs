/// <summary>
/// 新しいシーンの読み込みを通知されるもの（SequenceManagerがRoot以下から集める）
/// </summary>
public interface ISequenceObserver
{
    void NotifyNewSceneLoaded();
}
