/*
 * Access rules of an item, its statistics, and the parent's security view for walking upward.
 */
using System.Collections.Generic;

namespace Aldevel.Framework.Items
{
  public interface IItemSecurity
  {
    IItemStatistics Statistics { get; }
    IItemSecurity Parent { get; }
    IEnumerable<IAccessRule> GetAccessRules();
  }
}
