/// <summary>
/// DelegatableControlの委譲の変更を通知されるもの
/// </summary>
public interface IDelegatableObserver
{
    void Notify(DelegatableControl control);
}
