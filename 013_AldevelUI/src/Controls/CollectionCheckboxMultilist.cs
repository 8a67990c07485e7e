/*
 * Supplies a checkbox multilist with the search provider's collection names, excluding the
 * collection the current index configuration itself uses. The names are fetched on first request
 * and cached on the instance for later calls to GetElements.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider;
using Aldevel.UI.Helpers;
using Sitecore.ContentSearch.Utilities;

namespace Aldevel.UI.Controls
{
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class CollectionCheckboxMultilist : CheckboxMultilist
  {
    private readonly ISitecoreHelper m_SitecoreHelper;
    private IEnumerable<string> m_CollectionNames;

    public CollectionCheckboxMultilist()
    {
      m_SitecoreHelper = new SitecoreHelper();
    }

    public override IEnumerable<string> GetElements()
    {
      // A null cache means not yet loaded; SetCollectionNames fills the cache and returns the
      // list.
      return m_CollectionNames ?? SetCollectionNames();
    }

    private IEnumerable<string> SetCollectionNames()
    {
      m_CollectionNames = GetCollectionNames();
      return m_CollectionNames;
    }

    private IEnumerable<string> GetCollectionNames()
    {
      var searchIndex = m_SitecoreHelper.GetSearchIndex();
      var index = searchIndex as IProviderIndex;
      // The index must be an IProviderIndex and have a AldevelIndexConfiguration; the later casts
      // depend on both.
      Precondition.IsTrue(index != null, "The index should implement the IProviderIndex interface.");

      var config = searchIndex.Configuration as AldevelIndexConfiguration;
      Precondition.IsTrue(config != null, "The index configuration should be a AldevelIndexConfiguration.");

      // Removes the index's own collection using a case-insensitive comparison, so "Docs" and
      // "docs" count as the same collection.
      var existingCollections = index.IndexCommunication.GetCollectionNames().RemoveWhere(
        collection => StringUtilities.EqualsIgnoreCase(collection, config.CollectionName));

      // Materialized into a list so that the cached sequence is not recomputed against the index.
      return existingCollections.ToList();
    }
  }
}
