/*
 * Sitecore inbound index filter that excludes items not located under any of the
 * semicolon-separated paths in ContentStartPaths. The Sitecore override wraps its args and
 * delegates to the IInboundIndexFilterArgs overload. There, a null or empty ContentStartPaths, a
 * null indexable or a null item leaves the args untouched.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Utils;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Aldevel.SearchProvider.InboundFilters
{
  public class ItemPathInboundFilter : Sitecore.ContentSearch.Pipelines.IndexingFilters.InboundIndexFilterProcessor
  {
    public string ContentStartPaths { get; set; }

    public override void Process(Sitecore.ContentSearch.Pipelines.IndexingFilters.InboundIndexFilterArgs p_Args)
    {
      s_Logger.TraceEntering("Process(InboundIndexFilterArgs)");

      Precondition.NotNull(p_Args, () => p_Args);

      var inboundIndexFilterArgsWrapper = new InboundIndexFilterArgsWrapper(p_Args);

      Process(inboundIndexFilterArgsWrapper);

      s_Logger.TraceExiting("Process(InboundIndexFilterArgs)");
    }

    public void Process(IInboundIndexFilterArgs p_Args)
    {
      s_Logger.TraceEntering("Process(IInboundIndexFilterArgs)");

      Precondition.NotNull(p_Args, () => p_Args);

      if (p_Args.IndexableToIndex != null && p_Args.IndexableToIndex.Item != null && !String.IsNullOrEmpty(ContentStartPaths))
      {
        IEnumerable<string> startPaths = ContentStartPaths.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        // The |= keeps any earlier exclusion in place, so this filter can only add one. Empty
        // entries are dropped, so "/a;;/b" yields two paths.
        p_Args.IsExcluded |= !ItemUtilities.IsInAnyPath(p_Args.IndexableToIndex.Item, startPaths);

        // Because of the |=, this also logs items that were already excluded before this filter
        // ran.
        if (p_Args.IsExcluded)
        {
          s_Logger.Debug($"The item '{p_Args.IndexableToIndex.Item.Uri?.UrlString}' is excluded because it's not located under any of the following paths: '{ContentStartPaths}'.");
        }
      }

      s_Logger.TraceExiting("Process(IInboundIndexFilterArgs)");
    }

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
  }
}
