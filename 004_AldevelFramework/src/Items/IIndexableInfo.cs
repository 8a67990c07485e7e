/*
 * Read-only facts about an indexable: whether shared or unversioned fields changed, whether a
 * version was added, whether children need updating, plus the old parent ID and a timestamp.
 */
using System;
using Sitecore.ContentSearch;

namespace Aldevel.Framework.Items
{
  public interface IIndexableInfo
  {
    bool IsSharedFieldChanged { get; }

    bool IsUnversionedFieldChanged { get; }

    bool NeedUpdateChildren { get; }

    bool IsVersionAdded { get; }

    Guid OldParentId { get; }

    IIndexableUniqueId IndexableUniqueId { get; }

    long Timestamp { get; }
  }
}
