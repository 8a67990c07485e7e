/*
 * Pairs a linked item ID with the ID of its source field.
 */
using Sitecore.Data;

namespace Aldevel.Framework.Items
{
  public interface IItemLink
  {
    ID ItemId { get; }
    ID SourceFieldID { get; }
  }
}
