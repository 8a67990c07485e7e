/*
 * Invalidates the cached-fields handler utility of a search index when the
 * after-setup-requirements event fires. OnAfterSetupRequirements reads the index name from the
 * first event argument through the event manager and passes it to HandleAfterSetupRequirements.
 * That method ignores null or empty names, looks the index up and calls Invalidate on the utility
 * the factory builds for that index. An exception from the lookup is logged and swallowed, which
 * leaves nothing invalidated.
 */
using System;
using System.Reflection;

using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Events;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.ContentSearch;

using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.Events
{
  public class CachedFieldsEventHandler
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    private readonly IFieldsHandlerUtilityFactory m_FieldsHandlerUtilityFactory;
    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
    private readonly IEventManager m_EventManager;

    /// <summary>
    /// Wires concrete default collaborators. The internal constructor below accepts substitutes for
    /// each of the three dependencies.
    /// </summary>
    public CachedFieldsEventHandler()
      : this(new FieldsHandlerUtilityFactory(), new AldevelIndexFetcher(), new EventManagerWrapper())
    {
    }

    /// <summary>
    /// Rejects null collaborators through Precondition before storing them, so the handler methods
    /// use the fields without further null checks.
    /// </summary>
    internal CachedFieldsEventHandler(IFieldsHandlerUtilityFactory p_FieldsHandlerUtilityFactory, IAldevelIndexFetcher p_AldevelIndexFetcher, IEventManager p_EventManager)
    {
      Precondition.NotNull(p_FieldsHandlerUtilityFactory, () => () => p_FieldsHandlerUtilityFactory);
      Precondition.NotNull(p_AldevelIndexFetcher, () => () => p_AldevelIndexFetcher);
      Precondition.NotNull(p_EventManager, () => () => p_EventManager);

      m_FieldsHandlerUtilityFactory = p_FieldsHandlerUtilityFactory;
      m_AldevelIndexFetcher = p_AldevelIndexFetcher;
      m_EventManager = p_EventManager;
    }
    
    public void HandleAfterSetupRequirements(string p_IndexName)
    {
      if (string.IsNullOrEmpty(p_IndexName))
      {
        return;
      }

      var searchIndex = GetSearchIndex(p_IndexName);
      if (searchIndex != null)
      {
        m_FieldsHandlerUtilityFactory.GetCachedFieldsHandlerUtility(searchIndex).Invalidate();
      }
    }

    public void OnAfterSetupRequirements(Object p_Sender, EventArgs p_Args)
    {
      var indexName = m_EventManager.ExtractParameter<String>(p_Args, 0);

      HandleAfterSetupRequirements(indexName);
    }

    /// <summary>
    /// Returns null when the fetcher returns null and also when it throws. Every exception type is
    /// caught, and only the index name is logged, not the exception itself.
    /// </summary>
    private ISearchIndex GetSearchIndex(string p_IndexName)
    {
      ISearchIndex searchIndex = null;

      try
      {
        searchIndex = m_AldevelIndexFetcher.GetAldevelSearchIndex(p_IndexName);
      }
      catch
      {
        s_Logger.Error("Unable to find index '{0}'.", p_IndexName);
      }

      return searchIndex;
    }
  }
}
