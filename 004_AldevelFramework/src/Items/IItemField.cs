/*
 * Read-only view of one item field: ID, name, value and the underlying Sitecore Field.
 */
using Sitecore.Data.Fields;
using Sitecore.Data.Items;
using ID = Sitecore.Data.ID;

namespace Aldevel.Framework.Items
{
  public interface IItemField
  {
    Field SitecoreField { get; }
    ID Id { get; }
    string Name { get; }
    string Value { get; }
  }
}
