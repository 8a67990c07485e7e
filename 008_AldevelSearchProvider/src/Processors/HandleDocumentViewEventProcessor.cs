/*
 * Turns a document view analytics event carried in the pipeline args into Sitecore page event
 * data. Process casts AnalyticsData to DocumentViewEvent and maps its view method to a page event.
 * It then looks up a handler in the table the constructor builds, where all three view kinds share
 * one handler. That handler gets the event name, item id and URI text from BuildEventData, then
 * adds a key and data taken from the title. Unmapped view methods mark the args invalid.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Aldevel.Analytics.Events;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.SearchProvider.Pipelines;
using Sitecore.Analytics.Data;

namespace Aldevel.SearchProvider.Processors
{
  public class HandleDocumentViewEventProcessor : IProcessor<AldevelAnalyticsPipelineArgs>
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Keyed by page event; each handler returns the PageEventData that Process stores in
    /// p_Args.EventData.
    /// </summary>
    private readonly IDictionary<AnalyticsPageEvent, Func<AldevelAnalyticsPipelineArgs, DocumentViewEvent, AnalyticsPageEvent, PageEventData>> m_EventHandlers;

    public HandleDocumentViewEventProcessor()
    {
      m_EventHandlers = new Dictionary<AnalyticsPageEvent, Func<AldevelAnalyticsPipelineArgs, DocumentViewEvent, AnalyticsPageEvent, PageEventData>>
      {
        {AnalyticsPageEvent.VIEW_TITLE, HandleDocumentViewEvent},
        {AnalyticsPageEvent.VIEW_HTML, HandleDocumentViewEvent},
        {AnalyticsPageEvent.VIEW_URI, HandleDocumentViewEvent}
      };
    }

    public void Process(AldevelAnalyticsPipelineArgs p_Args)
    {
      s_Logger.TraceEntering("Process");
      Precondition.NotNull(p_Args, () => () => p_Args);
      Precondition.NotNull(p_Args.AnalyticsData, () => () => p_Args.AnalyticsData);

      // Analytics data of any other type leaves the args unchanged.
      DocumentViewEvent l_Event = p_Args.AnalyticsData as DocumentViewEvent;
      if (l_Event != null)
      {
        AnalyticsPageEvent l_PageEvent = PageEventMapper.GetPageEvent(l_Event.ViewMethod);
        if (m_EventHandlers.ContainsKey(l_PageEvent))
        {
          p_Args.EventData = m_EventHandlers[l_PageEvent](p_Args, l_Event, l_PageEvent);
        }
        else
        {
          s_Logger.Warn("The event name \"{0}\" does not match with Document View events.", l_Event.ViewMethod);
          // EventData is not set on this path, only the invalid flag.
          p_Args.IsValid = false;
        }
      }
      s_Logger.TraceExiting("Process");
    }

    protected virtual PageEventData HandleDocumentViewEvent(AldevelAnalyticsPipelineArgs p_Args, DocumentViewEvent p_DocumentViewEvent, AnalyticsPageEvent p_PageEvent)
    {
      s_Logger.TraceEntering("HandleDocumentViewEvent");

      PageEventData l_PageEventData = BuildEventData(p_DocumentViewEvent, p_PageEvent);
      // Key joins view method and title, e.g. "X" and "Y" give "X/Y"; a null title leaves an empty
      // part after the slash.
      l_PageEventData.DataKey = string.Format("{0}/{1}", p_DocumentViewEvent.ViewMethod, p_DocumentViewEvent.Title);
      l_PageEventData.Data = p_DocumentViewEvent.Title;

      s_Logger.TraceExiting("HandleDocumentViewEvent");
      return l_PageEventData;
    }

    protected virtual PageEventData BuildEventData(DocumentViewEvent p_DocumentViewEvent, AnalyticsPageEvent p_PageEvent)
    {
      s_Logger.TraceEntering("BuildEventData");

      // The page event's Sitecore name becomes the event name, and the document URI fills Text.
      PageEventData l_PageEventData = new PageEventData(p_PageEvent.GetSitecorePageEventName())
      {
        ItemId = p_DocumentViewEvent.SitecoreItemId,
        Text = p_DocumentViewEvent.DocumentUri
      };

      s_Logger.TraceExiting("BuildEventData");
      return l_PageEventData;
    }
  }
}
