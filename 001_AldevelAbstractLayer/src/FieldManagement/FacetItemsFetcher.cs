/*
 * Reads the facet definitions as the direct children of the facet folder item in the context
 * database. The constructor requires a context. FetchFacetItems asks that context for the current
 * database through GetCurrentDatabase. It falls back to an empty list when the database is
 * missing, reports itself invalid, or has no facet folder item.
 */
using Aldevel.Framework.Caching;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Sitecore.Buckets.Util;
using Sitecore.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Aldevel.AbstractLayer.FieldManagement
{
  public class FacetItemsFetcher : IFacetItemsFetcher
  {
    #region Fields

    private readonly ISitecoreContext m_SitecoreContext;

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    #endregion

    #region Constructors

    public FacetItemsFetcher(ISitecoreContext p_SitecoreContext)
    {
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);

      m_SitecoreContext = p_SitecoreContext;
    }

    #endregion

    #region Methods

    public IEnumerable<IItem> FetchFacetItems()
    {
      // Empty default, returned unchanged when any lookup step below fails.
      IEnumerable<IItem> facets = new List<IItem>();
      IDatabaseWrapper database = GetCurrentDatabase();

      if (database != null && database.IsDatabaseValid())
      {
        IItem facetRootItem = database.GetItem(Constants.FacetFolder);

        if (facetRootItem != null)
        {
          facets = facetRootItem.GetChildren(ChildListOptions.ChildrenOnly);
        }
      }

      return facets;
    }

    private IDatabaseWrapper GetCurrentDatabase()
    {
      IDatabaseWrapper database = m_SitecoreContext.GetCurrentDatabase();

      if (database == null)
      {
        // Logged at debug level only, and the caller treats the null database as having no facets.
        s_Logger.Debug("Unable to get the database from the current context.");
      }

      return database;
    }

    #endregion
  }
}
