/*
 * Sitecore inbound index filter that excludes items with no layout, optionally limited to items
 * under the semicolon-separated paths in ApplyToPaths. The Sitecore override wraps its args in
 * InboundIndexFilterArgsWrapper and hands them to the IInboundIndexFilterArgs overload, which does
 * the work. Items already excluded, or with a null indexable or item, are left unchanged.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Utils;
using System;
using System.Reflection;

namespace Aldevel.SearchProvider.InboundFilters
{
  public class HasLayoutInboundFilter : Sitecore.ContentSearch.Pipelines.IndexingFilters.InboundIndexFilterProcessor
  {
    public string ApplyToPaths { get; set; }

    public override void Process(Sitecore.ContentSearch.Pipelines.IndexingFilters.InboundIndexFilterArgs p_Args)
    {
      s_Logger.TraceEntering("Process(InboundIndexFilterArgs)");

      Precondition.NotNull(p_Args, () => p_Args);

      var commonInboundIndexFilterArgs = new InboundIndexFilterArgsWrapper(p_Args);

      Process(commonInboundIndexFilterArgs);

      s_Logger.TraceExiting("Process(InboundIndexFilterArgs)");
    }

    public void Process(IInboundIndexFilterArgs p_Args)
    {
      s_Logger.TraceEntering("Process(IInboundIndexFilterArgs)");

      Precondition.NotNull(p_Args, () => p_Args);

      if (!p_Args.IsExcluded)
      {
        var indexableItem = p_Args.IndexableToIndex;

        if (indexableItem != null)
        {
          var item = indexableItem.Item;

          if (item != null)
          {
            if (ShouldExcludeItem(item))
            {
              p_Args.IsExcluded = true;
            }
          }
        }
      }

      s_Logger.TraceExiting("Process(IInboundIndexFilterArgs)");
    }

    private bool ShouldExcludeItem(IItem p_Item)
    {
      // An item outside the targeted paths is never excluded by this filter. Inside them, it is
      // excluded only when it has no layout.
      return IsItemInATargetedLocation(p_Item) && ItemHasNoLayout(p_Item);
    }

    private bool ItemHasNoLayout(IItem p_Item)
    {
      // A missing Visualization counts as having no layout, so such an item is excluded.
      bool hasNoLayout = true;

      var itemVisualization = p_Item.Visualization;

      if (itemVisualization != null)
      {
        hasNoLayout = (itemVisualization.Layout == null);
      }
      else
      {
        s_Logger.Debug($"Excluding item '{p_Item.Uri?.UrlString}' because it has no Visualization.");
      }

      return hasNoLayout;
    }

    private bool IsItemInATargetedLocation(IItem p_Item)
    {
      bool isInATargetedLocation = true;

      // A null or empty ApplyToPaths means every item is targeted. Split keeps empty entries, so
      // "a;;b" passes an empty path to IsInAnyPath.
      if (!String.IsNullOrEmpty(ApplyToPaths))
      {
        var paths = ApplyToPaths.Split(';');

        isInATargetedLocation = ItemUtilities.IsInAnyPath(p_Item, paths);
      }

      if (!isInATargetedLocation)
      {
        s_Logger.Debug($"Excluding item '{p_Item.Uri?.UrlString}' because it is not in a targeted location.");
      }

      return isInATargetedLocation;
    }

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
  }
}
