/*
 * Contract that maps an IIndexable to a float boosting value.
 */
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.Documents
{
  public interface IItemBoostingManager
  {
    float ResolveBoosting(IIndexable p_Indexable);
  }
}
