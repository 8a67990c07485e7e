/*
 * Reads three query string keys from a request's parameter collection. The item URI is parsed and
 * loaded through the URI and database factories, the site name is resolved through the Sitecore
 * factory, and the index name is returned as it is. Each method requires a non-null collection.
 * Missing or unusable values come back as null rather than causing an exception.
 */
using System;
using System.Collections.Specialized;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Sites;
using Aldevel.SearchProvider.Rest.Pipelines;

namespace Aldevel.SearchProvider.Rest
{
  public class RestHttpHandlerUtilities : IRestHttpHandlerUtilities
  {
    private const string QUERYSTRING_ITEM_URI = "sitecoreItemUri";
    private const string QUERYSTRING_SITE_NAME = "siteName";
    private const string QUERYSTRING_INDEX_NAME = "indexName";
    private readonly IDatabaseFactory m_ItemDatabaseFactory;
    private readonly IItemUriFactory m_ItemUriFactory;
    private readonly ISitecoreFactory m_SitecoreFactory;

    /// <summary>
    /// Creates the default database, item URI and Sitecore factories. The second constructor lets
    /// each factory be supplied instead, and rejects null for every one.
    /// </summary>
    public RestHttpHandlerUtilities() : this(new DatabaseFactory(), new ItemUriFactory(), new SitecoreFactoryWrapper())
    {
    }

    public RestHttpHandlerUtilities(IDatabaseFactory p_ItemDatabaseFactory, IItemUriFactory p_ItemUriFactory, ISitecoreFactory p_SitecoreFactory)
    {
      Precondition.NotNull(p_ItemDatabaseFactory, () => p_ItemDatabaseFactory);
      Precondition.NotNull(p_ItemUriFactory, () => p_ItemUriFactory);
      Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
      m_ItemDatabaseFactory = p_ItemDatabaseFactory;
      m_ItemUriFactory = p_ItemUriFactory;
      m_SitecoreFactory = p_SitecoreFactory;
    }

    /// <summary>
    /// Returns null when the URI cannot be parsed or the item cannot be loaded. Both failures are
    /// logged as warnings and never passed on to the caller.
    /// </summary>
    public IItem GetItemFromQueryString(NameValueCollection p_QueryString)
    {
      s_Logger.TraceEntering("GetItemFromQueryString");
      Precondition.NotNull(p_QueryString, () => p_QueryString);

      IItemUri itemUri = null;
      // The NameValueCollection indexer returns null for a missing key and joins repeated values
      // with commas.
      var uri = p_QueryString[QUERYSTRING_ITEM_URI];
      try
      {
        itemUri = m_ItemUriFactory.Parse(uri);
      }
      catch
      {
        s_Logger.Warn("The given item URI is invalid ({0}). The current item could not be loaded.", uri);
      }

      IItem currentItem = null;
      // Skips the database lookup entirely when no URI could be parsed.
      if (itemUri != null)
      {
        try
        {
          currentItem = m_ItemDatabaseFactory.GetItem(itemUri);
        }
        catch (Exception ex)
        {
          s_Logger.Warn(string.Format("Cannot retrieve item for URI: {0}", itemUri.DefaultUri), ex);
        }
      }

      s_Logger.TraceExiting("GetItemFromQueryString");
      return currentItem;
    }

    public ISiteContext GetSiteContextFromQueryString(NameValueCollection p_QueryString)
    { 
      s_Logger.TraceEntering("GetSiteContextFromQueryString");
      Precondition.NotNull(p_QueryString, () => p_QueryString);

      var siteName = p_QueryString[QUERYSTRING_SITE_NAME];

      // A missing or empty siteName returns null without asking the Sitecore factory.
      var siteContext = !string.IsNullOrEmpty(siteName)
        ? m_SitecoreFactory.GetSite(siteName)
        : null;

      s_Logger.TraceExiting("GetSiteContextFromQueryString");
      return siteContext;
    }

    public string GetIndexNameFromQueryString(NameValueCollection p_QueryString)
    {
      s_Logger.TraceEntering("GetIndexNameFromQueryString");
      Precondition.NotNull(p_QueryString, () => p_QueryString);

      // No validation is done here: a missing key yields null, and callers must handle that.
      var indexName = p_QueryString[QUERYSTRING_INDEX_NAME];

      s_Logger.TraceExiting("GetIndexNameFromQueryString");
      return indexName;
    }

    #region Logger

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    #endregion
  }
}
