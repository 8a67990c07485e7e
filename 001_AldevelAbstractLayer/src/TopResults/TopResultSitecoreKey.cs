namespace Aldevel.AbstractLayer.TopResults
{
  /// <summary>
  /// Class used to parse a Sitecore key from a query.
  /// </summary>
  public class TopResultSitecoreKey
  {
    /// <summary>
    /// Gets or sets the source hash.
    /// </summary>
    public string SourceHash { get; set; }

    /// <summary>
    /// Gets or sets the item id.
    /// </summary>
    public string ItemId { get; set; }

    /// <summary>
    /// Gets or sets the database name.
    /// </summary>
    public string DatabaseName { get; set; }

    /// <summary>
    /// Gets or sets the language.
    /// </summary>
    public string Language { get; set; }
  }
}
