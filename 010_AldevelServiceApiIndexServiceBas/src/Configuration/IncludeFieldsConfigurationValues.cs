using System.Collections.Generic;

namespace Aldevel.Service.Api.IndexServiceBase.Configuration
{
  /// <summary>
  /// Include fields information in a model
  /// </summary>
  internal class IncludeFieldsConfigurationValues
  {
    /// <summary>
    /// A list of Include fields
    /// </summary>
    public IList<IncludeFieldConfigurationValue> IncludedFields { get; internal set; }
  }
}
