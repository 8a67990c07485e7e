/*
 * One rendering entry: datasource, parameters and placeholder are writable, while ItemID is
 * read-only.
 */
namespace Aldevel.Framework.Items
{
  public interface IRenderingDefinition
  {
    string Datasource { get; set; }
    string ItemID { get; }
    string Parameters { get; set; }
    string Placeholder { get; set; }
  }
}
