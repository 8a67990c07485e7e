/*
 * Describes one search index for display; IsAldevel holds the text Yes or No.
 */
namespace Aldevel.SearchProvider.Applications.Admin
{
  public class IndexDetails
  {
    public string Name { get; set; }

    public string IsAldevel { get; set; }

    public string Type { get; set; }

    public string AssemblyLocation { get; set; }
  }
}
