namespace Talnovo.Creator.UI
{
    /// <summary>
    /// One of the creator's views that CreatorUI switches between; resetting it runs its onReset
    /// event.
    /// </summary>
    public class View : CreatorPanel
    {
        public void ResetView()
        {
            Reset();
        }
    }
}
