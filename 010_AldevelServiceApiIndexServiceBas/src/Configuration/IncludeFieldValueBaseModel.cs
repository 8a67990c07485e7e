namespace Aldevel.Service.Api.IndexServiceBase.Configuration
{
  /// <summary>
  /// Represents an Included Field
  /// </summary>
  internal class IncludeFieldValueBaseModel
  {
    /// <summary>
    /// Field system name
    /// </summary>
    public string Name { get; internal set; }

    /// <summary>
    /// The displayed name of the field
    /// </summary>
    public string DisplayName { get; internal set; }

    /// <summary>
    /// The sitecore Guid of the template field
    /// </summary>
    public string Guid { get; internal set; }
  }
}
