/// <summary>
/// Listener that TalnovoCanvas tells when the canvas size changes.
/// </summary>
public interface INotifyable
{
    void Notify();
}
