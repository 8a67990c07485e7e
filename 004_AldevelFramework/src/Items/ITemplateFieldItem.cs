/*
 * Describes one template field: ID, names, sort order and the section it belongs to.
 */
using Sitecore.Data;

namespace Aldevel.Framework.Items
{
  public interface ITemplateFieldItem
  {
    ID ID { get; }
    string Name { get; }
    string DisplayName { get; }
    ITemplateSectionItem Section { get; }
    int SortOrder { get; }
  }
}
