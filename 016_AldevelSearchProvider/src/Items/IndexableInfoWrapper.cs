/*
 * Adapts a Sitecore IndexableInfo to the IIndexableInfo interface by forwarding each read-only
 * property to the instance captured at construction.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.Items
{
  public class IndexableInfoWrapper : IIndexableInfo
  {
    public IndexableInfo SitecoreIndexableInfo { get; private set; }

    public bool IsSharedFieldChanged
    {
      get { return SitecoreIndexableInfo.IsSharedFieldChanged; }
    }

    public bool IsUnversionedFieldChanged
    {
      get { return SitecoreIndexableInfo.IsUnversionedFieldChanged; }
    }

    /// <summary>
    /// Exposes the item-moved flag under another name: callers asking whether children need
    /// updating get true exactly when the wrapped info reports the item as moved.
    /// </summary>
    public bool NeedUpdateChildren
    {
      get { return SitecoreIndexableInfo.IsItemMoved; }
    }

    public bool IsVersionAdded
    {
      get { return SitecoreIndexableInfo.IsVersionAdded; }
    }

    public System.Guid OldParentId
    {
      get { return SitecoreIndexableInfo.OldParentId; }
    }

    public IIndexableUniqueId IndexableUniqueId
    {
      get { return SitecoreIndexableInfo.IndexableUniqueId; }
    }

    public long Timestamp
    {
      get { return SitecoreIndexableInfo.Timestamp; }
    }

    #region Constructor

    public IndexableInfoWrapper(IndexableInfo p_IndexableInfo)
    {
      // A null argument is rejected here, so every getter can dereference SitecoreIndexableInfo
      // without its own check.
      Precondition.NotNull(p_IndexableInfo, () => p_IndexableInfo);

      SitecoreIndexableInfo = p_IndexableInfo;
    }

    #endregion
  }
}
