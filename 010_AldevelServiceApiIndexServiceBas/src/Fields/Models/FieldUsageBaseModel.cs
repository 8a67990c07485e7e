namespace Aldevel.Service.Api.IndexServiceBase.Fields.Models
{
  /// <summary>
  /// Base model class for field usage.
  /// </summary>
  internal class FieldUsageBaseModel
  {
    /// <summary>
    /// The number of fields used on this instance.
    /// </summary>
    internal int NumberOfInstanceFields { get; set; }

    /// <summary>
    /// The number of fields used by the organization.
    /// </summary>
    internal int NumberOfOrganizationFields { get; set; }

    /// <summary>
    /// The maximum number of fields allowed for the organization.
    /// </summary>
    internal int MaximumNumberOfOrganizationFields { get; set; }
  }
}
