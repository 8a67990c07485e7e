namespace Aldevel.Framework.Configuration
{
  /// <summary>
  /// A class that containts information on a source specific fields to map
  /// </summary>
  public class SourceSpecificFieldConfiguration
  {
    /// <summary>
    /// The name of the Sourc specific field to map
    /// </summary>
    public string FieldName { get; set; }
  }
}
