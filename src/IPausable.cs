/// <summary>
/// ポーズできるもの
/// </summary>
public interface IPausable
{
    void Pause();
    void UnPause();
}
