/*
 * Deletes an entry from an update context, addressed either by indexable id or by unique id.
 */
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider
{
  public interface IProviderUpdateContextDeleteAccessor
  {
    void Delete(IProviderUpdateContext p_Context, IIndexableId p_Id);
    void Delete(IProviderUpdateContext p_Context, IIndexableUniqueId p_UniqueId);
  }
}
