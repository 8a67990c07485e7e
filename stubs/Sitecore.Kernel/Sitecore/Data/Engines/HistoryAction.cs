// Stand-in for the host's Sitecore.Data.Engines.HistoryAction: what happened to the item of a history entry.
namespace Sitecore.Data.Engines
{
    public enum HistoryAction
    {
        Ignostic,
        Add,
        Saved,
        Moved,
        Deleted
    }
}
