namespace Aldevel.SearchProvider.Applications.Configuration
{
  /// <summary>
  /// Class that contains all the editable values of the Aldevel.SearchProvider.Index.Location.config file.
  /// A null value indicates that no value was found.
  /// </summary>
  public class IndexLocationConfigurationValues
  {
    public string IndexCommunicationFactoryReferencedNode { get; set; }
    /// <summary>
    /// This is only consulted on update and is never filled in by reading.
    /// </summary>
    public bool IsCloud { get; set; }
  }
}
