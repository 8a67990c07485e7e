namespace Aldevel.Service.Api.IndexServiceBase.Configuration
{
  /// <summary>
  /// An Include field
  /// </summary>
  internal class IncludeFieldConfigurationValue
  {
    /// <summary>
    /// Name of included field
    /// </summary>
    public string Name { get; internal set; }

    /// <summary>
    /// Sitecore Guid of included field
    /// </summary>
    public string Guid { get; internal set; }
  }
}
