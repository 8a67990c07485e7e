// Stand-in for the host's Sitecore.Data.Engines.HistoryCategory: what a history entry is about.
namespace Sitecore.Data.Engines
{
    public enum HistoryCategory
    {
        Item
    }
}
