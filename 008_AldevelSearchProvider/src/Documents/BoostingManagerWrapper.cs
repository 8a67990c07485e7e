/*
 * Exposes the static BoostingManager.ResolveItemBoosting as an IItemBoostingManager instance,
 * after rejecting a null indexable.
 */
using Aldevel.Framework.CNL;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Boosting;

namespace Aldevel.SearchProvider.Documents
{
  public class BoostingManagerWrapper : IItemBoostingManager
  {
    /// <see cref="BoostingManager.ResolveItemBoosting"/>
    public float ResolveBoosting(IIndexable p_Indexable)
    {
      Precondition.NotNull(p_Indexable, () => p_Indexable);
      return BoostingManager.ResolveItemBoosting(p_Indexable);
    }
  }
}
