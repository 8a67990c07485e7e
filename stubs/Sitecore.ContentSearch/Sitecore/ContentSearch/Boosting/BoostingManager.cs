// Stand-in for the host's Sitecore.ContentSearch.Boosting.BoostingManager: the boost of an indexable; no boosting rules exist here, so every item has none.
namespace Sitecore.ContentSearch.Boosting
{
    public static class BoostingManager
    {
        public static float ResolveItemBoosting(IIndexable indexable)
        {
            return 0f;
        }
    }
}
