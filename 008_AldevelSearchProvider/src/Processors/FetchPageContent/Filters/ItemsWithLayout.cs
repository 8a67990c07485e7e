/*
 * Inbound filter that lets an item on only when its metadata marks it as having a layout;
 * otherwise it aborts the pipeline through ShouldProcessItem and logs the skip at debug level.
 */
using System.Reflection;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.Framework.Log;

namespace Aldevel.SearchProvider.Processors.FetchPageContent.Filters
{
  /// <summary>
  /// This processor lets the current item through only if it has a layout.
  /// </summary>
  public class ItemsWithLayout : IFetchPageContentInboundFilterProcessor
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    public void Process(FetchPageContentRequestInboundFilterArgs p_Args)
    {
      Aldevel.Framework.CNL.Precondition.NotNull(p_Args, () => p_Args);
      p_Args.ShouldProcessItem = this.ItemHasLayout(p_Args.Item);
    }

    private bool ItemHasLayout(IReadOnlyAldevelIndexableItem p_Item)
    {
      bool hasLayout = false;

      // Only a value equal to the string "1" counts; a missing key or any other value, such as "0"
      // or a boxed number, gives false.
      var tryboolean = p_Item.Metadata.TryGetValue(MetadataNames.s_HasLayout, out object hasLayoutValue);
      if (tryboolean && hasLayoutValue.Equals("1"))
      {
        hasLayout = true;
      }
      else
      {
        s_Logger.Debug(string.Format("The item {0} doesn't have a layout, hence its HTML content will not be retrieved.", p_Item.Id));
      }

      return hasLayout;
    }
  }
}
