/*
 * Lets a filter exclude an indexable from indexing or force the deletion of its item.
 */
using Aldevel.Framework.Items;

namespace Aldevel.Framework.Pipelines
{
  public interface IInboundIndexFilterArgs
  {
    IIndexableWrapper IndexableToIndex { get; }
    bool IsExcluded { get; set; }
    bool ForceDeleteItem { get; set; }
  }
}
