/*
 * Display name and sort order of a template section, as referenced by template fields.
 */
namespace Aldevel.Framework.Items
{
  public interface ITemplateSectionItem
  {
    string DisplayName { get; }
    int SortOrder { get; }
  }
}
