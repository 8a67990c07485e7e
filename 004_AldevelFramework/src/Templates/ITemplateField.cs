/*
 * Describes a template field by its ID, name and field type.
 */
namespace Aldevel.Framework.Templates
{
  public interface ITemplateField
  {
    string ID { get; }

    string Name { get; }

    string Type { get; }
  }
}
