/*
 * Finds the items that link to a given indexable through the wrapped link database, loads each
 * referrer from the database of the indexable's own item, and returns them wrapped as
 * IIndexableWrapper.
 */
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.Documents
{
  public class ReferrerItemsFetcher : IReferrerItemsFetcher
  {
    private readonly ILinkDatabaseWrapper m_LinkDatabaseWrapper;

    public ReferrerItemsFetcher(ILinkDatabaseWrapper p_LinkDatabaseWrapper)
    {
      Precondition.NotNull(p_LinkDatabaseWrapper, () => p_LinkDatabaseWrapper);

      m_LinkDatabaseWrapper = p_LinkDatabaseWrapper; // This needs to be wrapped so we can do unit tests.
    }

    public IEnumerable<IIndexableWrapper> FetchReferrerItems(IIndexableWrapper p_IndexableWrapper)
    {
      Precondition.NotNull(p_IndexableWrapper, () => p_IndexableWrapper);

      var referrerItems = new List<IIndexableWrapper>();

      foreach (var referrerItem in m_LinkDatabaseWrapper.GetReferrers(p_IndexableWrapper.Indexable))
      {
        // A referrer that cannot be loaded as an indexable item returns null and is left out of
        // the result.
        IIndexable item = p_IndexableWrapper.Item.Database.GetIndexableItem(referrerItem.ItemId);
        if (item != null)
        {
          referrerItems.Add(new IndexableWrapper(item));
        }
      }

      // The list is fully built before it is returned and is empty when nothing refers to the
      // item.
      return referrerItems;
    }
  }
}
