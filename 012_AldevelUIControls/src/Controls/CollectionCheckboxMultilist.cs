/*
 * Checkbox multilist whose options are the collection names reported by the site's search index,
 * excluding the collection that the index itself is configured to use. The names are read once per
 * instance on the first GetElements call and cached in m_CollectionNames. Later calls reuse that
 * list without querying the index again. The index must be an Aldevel provider index with an
 * Aldevel index configuration.
 */
using System.Collections.Generic;
using System.Linq;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.UI.Controls.Controls.BaseControls;
using Aldevel.UI.Controls.Dependencies;
using Aldevel.UI.Core.Helpers;
using Sitecore.ContentSearch.Utilities;

namespace Aldevel.UI.Controls.Controls
{
  public class CollectionCheckboxMultilist : CheckboxMultilist
  {
    public CollectionCheckboxMultilist() : this(StaticControlsServiceFetcher.GetService<ISitecoreHelper>())
    {
    }

    /// <summary>
    /// The parameterless constructor passes in the helper from the static service fetcher; this
    /// overload lets a different helper be supplied.
    /// </summary>
    public CollectionCheckboxMultilist(ISitecoreHelper p_SitecoreHelper)
    {
      m_SitecoreHelper = p_SitecoreHelper;
    }

    public override IEnumerable<string> GetElements()
    {
      // An empty result is still a non-null list, so it is cached too and the index is not queried
      // again.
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

      var index = searchIndex as Aldevel.SearchProvider.IProviderIndex;
      // Both preconditions must hold before the index is queried: a provider index with Aldevel
      // index configuration.
      Precondition.IsTrue(index != null, "The index should implement the IProviderIndex interface.");

      var indexConfiguration = searchIndex.Configuration as Framework.Configuration.AldevelIndexConfiguration;
      Precondition.IsTrue(indexConfiguration != null, "The index configuration should be a AldevelIndexConfiguration.");

      // The comparison ignores case, so a configured name "Main" also removes "main".
      var collectionNames = index.IndexCommunication.GetCollectionNames().RemoveWhere(collection => collection.EqualsIgnoreCase(indexConfiguration.CollectionName));

      // ToList runs the query once so the cached value does not re-query the index on each
      // enumeration.
      return collectionNames.ToList();
    }

    private readonly ISitecoreHelper m_SitecoreHelper;

    private IEnumerable<string> m_CollectionNames;
  }
}
