/*
 * Sitecore inbound index filter that excludes every item version other than the latest one. The
 * Sitecore override wraps its args and delegates to the IInboundIndexFilterArgs overload. When an
 * older version is excluded, HandleItemExclusion also sets ForceDeleteItem, but only for the
 * version just before the latest.
 */
using System;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Sitecore.ContentSearch.Pipelines.IndexingFilters;

namespace Aldevel.SearchProvider.InboundFilters
{
  /// <summary>
  /// Indexes only the latest version of the item.
  /// </summary>
  public class IndexLatestVersionInboundFilter : InboundIndexFilterProcessor
  {
    public override void Process(InboundIndexFilterArgs p_Args)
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

      if (!p_Args.IsExcluded && IsItemVersionsSet(p_Args.IndexableToIndex))
      {
        var item = p_Args.IndexableToIndex.Item;
        var itemVersions = item.Versions;

        // A missing version number on either side counts as 1. Example: item version 3 with latest
        // version 5 gives 3 != 5, so the item is excluded.
        var itemVersion = item.Version?.Number ?? 1;
        var latestVersion = itemVersions.GetLatestVersion()?.Version?.Number ?? 1;

        // This is reached only while the flag is false, so the assignment either keeps it false or
        // sets it true.
        p_Args.IsExcluded = itemVersion != latestVersion;

        if (p_Args.IsExcluded)
        {
          HandleItemExclusion(item, p_Args, itemVersion, latestVersion);
        }
      }

      s_Logger.TraceExiting("Process(IInboundIndexFilterArgs)");
    }

    /// <summary>
    /// Checks each step of the chain down to Versions and logs which part was null. This lets
    /// Process dereference Item and Versions afterwards without further checks.
    /// </summary>
    private bool IsItemVersionsSet(IIndexableWrapper indexableItem)
    {
      if (indexableItem == null)
      {
        s_Logger.Debug("The indexable item is null.");

        return false;
      }

      var item = indexableItem.Item;

      if (item == null)
      {
        s_Logger.Debug("The item in the indexable item is null.");

        return false;
      }

      if (item.Versions == null)
      {
        s_Logger.Debug($"The version of the item (ID:{item.ID?.ToString() ?? "null Id"}) is null.");

        return false;
      }

      return true;
    }

    private void HandleItemExclusion(IItem p_Item, IInboundIndexFilterArgs p_Args, int p_CurrentVersion, int p_LatestVersion)
    {
      s_Logger.Debug($"The item '{p_Item.Uri?.UrlString}' is not the latest version.");

      // Only the version right before the latest is force-deleted. With latest 5, current 4 gives
      // true; current 3 gives false, as the following log message explains.
      p_Args.ForceDeleteItem = (p_CurrentVersion == p_LatestVersion - 1);

      if (!p_Args.ForceDeleteItem)
      {
        s_Logger.Debug($"The older version '{p_CurrentVersion}' of the item '{p_Item.ID}' in the language '{p_Item.Language}' won't be marked as ForceDeleteItem " +
                       $"since it is not the version preceding the latest '{p_LatestVersion}' and is considered as already removed from the index.");
      }
    }

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
  }
}
