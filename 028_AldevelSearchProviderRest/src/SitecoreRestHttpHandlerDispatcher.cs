/*
 * Routes each HTTP request to a REST handler chosen per search index. ProcessRequest finds the
 * index in this order: from an index name in the query string, then from an item in the query
 * string, then a default Aldevel index. It then hands the request to the handler cached under that
 * index's name. The cache is filled on the first lookup, under a lock, from every index the
 * fetcher returns. Each index gets the handler its REST client session wrapper supplies, or a
 * newly built SitecoreRestHttpHandler; indexes without such a wrapper get no entry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Web;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Sites;
using Aldevel.Framework.Utils;
using Aldevel.Search.Api.Proxy;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Utils;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.Rest
{
  [ExcludeFromCodeCoverage]
  public class SitecoreRestHttpHandlerDispatcher : IHttpHandler
  {
    #region Fields

    /// <summary>
    /// Handlers keyed by index name. One instance can serve many requests, so the dictionary is
    /// shared between them and is only read or filled while locked on itself.
    /// </summary>
    private readonly IDictionary<string, IHttpHandler> m_IndexHttpHandlers;
    
    private readonly IAldevelIndexFetcher m_IndexFetcher;

    private readonly ISitecoreContext m_SitecoreContext;

    private readonly IRestHttpHandlerUtilities m_HttpHandlerUtilities;

    private readonly IRestEndpointConfigurationFactory m_RestEndpointConfigurationFactory;

    #endregion

    #region Constants

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    #endregion

    #region Initialization and Dispose Methods

    /// <summary>
    /// Wires in the concrete collaborators; the second constructor accepts substitutes for each of
    /// them.
    /// </summary>
    public SitecoreRestHttpHandlerDispatcher() : this(
      new AldevelIndexFetcher(),
      new SitecoreContextWrapper(),
      new RestHttpHandlerUtilities(),
      new RestEndpointConfigurationFactory())
    {
    }

    public SitecoreRestHttpHandlerDispatcher(
      IAldevelIndexFetcher p_AldevelIndexFetcher,
      ISitecoreContext p_SitecoreContext,
      IRestHttpHandlerUtilities p_RestHttpHandlerUtilities,
      IRestEndpointConfigurationFactory p_RestEndpointConfigurationFactory)
    {
      Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
      Precondition.NotNull(p_RestHttpHandlerUtilities, () => p_RestHttpHandlerUtilities);
      Precondition.NotNull(p_RestEndpointConfigurationFactory, () => p_RestEndpointConfigurationFactory);

      s_Logger.TraceEntering(".ctor");

      m_IndexHttpHandlers = new Dictionary<string, IHttpHandler>();
      m_IndexFetcher = p_AldevelIndexFetcher;
      m_SitecoreContext = p_SitecoreContext;
      m_HttpHandlerUtilities = p_RestHttpHandlerUtilities;
      m_RestEndpointConfigurationFactory = p_RestEndpointConfigurationFactory;

      s_Logger.TraceExiting(".ctor");
    }

    #endregion

    #region Properties

    /// <summary>
    /// Returning true lets ASP.NET reuse this instance across requests, which is why the handler
    /// cache is guarded by a lock.
    /// </summary>
    public bool IsReusable
    {
      get { return true; }
    }

    #endregion

    #region Methods

    public void ProcessRequest([NotNull] HttpContext p_Context)
    {
      Precondition.NotNull(p_Context, () => p_Context);

      // The site and database summary is built only when debug logging is on, so GetCurrentSite is
      // not called otherwise.
      if (s_Logger.IsDebugEnabled && m_SitecoreContext != null)
      {
        ISiteContext currentSite = m_SitecoreContext.GetCurrentSite();
        if (currentSite != null)
        {
          s_Logger.Debug(
            string.Format("Context: {0}, ", m_SitecoreContext) +
            string.Format("Context.GetCurrentSite(): {0}, ", currentSite) +
            "Context.GetCurrentSite().Name: " + currentSite.Name +
            ", Context.GetCurrentSite().ContentDatabase.Name: " + (currentSite.ContentDatabase == null ? null : currentSite.ContentDatabase.Name) +
            ", Context.GetCurrentSite().Database.Name: " + (currentSite.Database == null ? null : currentSite.Database.Name) +
            ", Context.GetCurrentDatabaseName(): " + m_SitecoreContext.GetCurrentDatabaseName());
        }
      }

      ISearchIndex searchIndex = GetSearchIndexFromContext(p_Context);
      s_Logger.Debug("Index used for request: " + (searchIndex == null ? "null" : searchIndex.Name) + ".");
      IHttpHandler httpHandler = null;
      // Both a null index and an index name missing from the cache lead to the exception below,
      // whose message carries the request URL.
      if(searchIndex != null)
      {
        httpHandler = GetIndexHttpHandlerFromCache(searchIndex.Name);
      }
      if(httpHandler == null)
      {
        throw new AldevelSearchProviderException(string.Format("Http handler not found for request: '{0}'.", p_Context.Request.Url));
      }
      s_Logger.Debug(string.Format("Http handler used for request: {0}", httpHandler));
      httpHandler.ProcessRequest(p_Context);
    }
    
    private ISearchIndex GetSearchIndexFromContext(HttpContext p_Context)
    {
      // The ?? chain stops at the first non-null result. For example, if the query string names an
      // index the fetcher finds, the item lookup and the default lookup never run.
      return
        GetSearchIndexFromQueryString(p_Context) ??
        GetSearchIndexFromItem(p_Context) ??
        AldevelIndexUtilities.GetDefaultAldevelIndex(m_SitecoreContext, m_IndexFetcher);
    }

    private IHttpHandler GetIndexHttpHandlerFromCache(string p_IndexName)
    {
      IHttpHandler httpHandler;
      // Filling and reading happen under the same lock, so concurrent first requests neither build
      // the cache twice nor read a half-filled dictionary.
      lock (m_IndexHttpHandlers)
      {
        EnsureIndexHttpHandlersCache();
        m_IndexHttpHandlers.TryGetValue(p_IndexName, out httpHandler);
      }
      s_Logger.Debug(string.Format("From cache Http handler used for index {0}: {1}", p_IndexName, httpHandler));
      return httpHandler;
    }

    private void EnsureIndexHttpHandlersCache()
    {
      // The cache is rebuilt only while it is empty. If no index has a REST client session
      // wrapper, it stays empty and the rebuild is tried again on every request.
      if (!m_IndexHttpHandlers.Any())
      {
        s_Logger.Debug("Start creating HTTP handler cache.");

        foreach(ISearchIndex searchIndex in m_IndexFetcher.GetAldevelSearchIndexes())
        {
          s_Logger.Debug("Aldevel index found: " + searchIndex.Name + ".");
          AldevelIndexConfiguration indexConfiguration = searchIndex.Configuration as AldevelIndexConfiguration;

          IRestClientSessionWrapper restClientSessionWrapper = indexConfiguration.SearchServiceProvider as IRestClientSessionWrapper;

          if (restClientSessionWrapper != null)
          {
            s_Logger.Debug("Adding " + searchIndex.Name + " to cache.");
            // Assigning through the indexer means a later index with the same name replaces the
            // earlier entry rather than throwing.
            m_IndexHttpHandlers[searchIndex.Name] = GetHttpHandler(restClientSessionWrapper, searchIndex.Name, indexConfiguration);
          }
          else
          {
            s_Logger.Debug("Index " + searchIndex.Name + " does not have a valid search service provider.");
          }
        }
      }
    }

    private IHttpHandler GetHttpHandler(IRestClientSessionWrapper p_RestClientSessionWrapper, string p_IndexName, AldevelIndexConfiguration p_IndexConfiguration)
    {
      // A handler supplied by the session wrapper takes precedence. Only when it returns null is a
      // SitecoreRestHttpHandler built, and the endpoint configuration it gets is read at that
      // point, while the cache is being built.
      IHttpHandler httpHandler = p_RestClientSessionWrapper.GetRestHttpHandler();

      if(httpHandler == null)
      {
        s_Logger.Debug("Creating new Http handler for index " + p_IndexName + ".");
        httpHandler = new SitecoreRestHttpHandler
        {
          Configuration = m_RestEndpointConfigurationFactory.GetConfiguration(),
          IndexConfiguration = p_IndexConfiguration
        };
        s_Logger.Debug(string.Format("Http handler created for index {0}: {1}", p_IndexName, httpHandler));
      }

      // Proxy handlers are told which index they serve; other handler types are returned
      // unchanged.
      ProxyHttpHandler proxyHttpHandler = httpHandler as ProxyHttpHandler;
      if (proxyHttpHandler != null)
      {
        proxyHttpHandler.IndexName = p_IndexName;
      }
      s_Logger.Debug(string.Format("Http handler used for index {0}: {1}", p_IndexName, httpHandler));
      return httpHandler;
    }

    private ISearchIndex GetSearchIndexFromQueryString(HttpContext p_Context)
    {
      ISearchIndex searchIndex = null;

      string indexName = m_HttpHandlerUtilities.GetIndexNameFromQueryString(p_Context.Request.QueryString);
      s_Logger.Debug(string.Format("Index used for request from query string: {0} with query string: {1}.", indexName, p_Context.Request.QueryString));
      // A missing or empty name skips the fetcher and returns null, so GetSearchIndexFromContext
      // falls through to the item lookup.
      if (!string.IsNullOrEmpty(indexName))
      {
        searchIndex = m_IndexFetcher.GetAldevelSearchIndex(indexName);
      }

      return searchIndex;
    }

    private ISearchIndex GetSearchIndexFromItem(HttpContext p_Context)
    {
      ISearchIndex searchIndex = null;

      IItem item = m_HttpHandlerUtilities.GetItemFromQueryString(p_Context.Request.QueryString);
      s_Logger.Debug(string.Format("Item used for request from query string: {0} with query string: {1}.", item == null ? null : item.Name, p_Context.Request.QueryString));
      if (item != null)
      {
        // The item is converted to an indexable so the fetcher can pick the Aldevel index that
        // covers it. A null result lets the default index be used.
        searchIndex = m_IndexFetcher.GetAldevelSearchIndex(item.ToIndexable());
      }

      return searchIndex;
    }

    # endregion
  }
}
