/*
 * Publishing settings of an item: publish and unpublish dates, the validity window, and flags that
 * hide or block publishing.
 */
using System;

namespace Aldevel.Framework.Items
{
  public interface IItemPublishing
  {
    bool HideVersion { get; }
    bool NeverPublish { get; }
    DateTime PublishDate { get; }
    DateTime UnpublishDate { get; }
    DateTime ValidFrom { get; }
    DateTime ValidTo { get; }
  }
}
