namespace Aldevel.SearchProvider.Documents
{
  /// <summary>
  /// The index property store values written into each document's metadata, in index format.
  /// </summary>
  public class PropertyStoreConfig
  {
    public string LastFieldsUpdateDate { get; set; }

    public string LastRebuildDate { get; set; }
  }
}
