using System.Collections.Generic;

namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  /// <summary>
  /// The model containing information about organizations.
  /// </summary>
  public class OrganizationsInfoModel
  {
    /// <summary>
    /// The organizations gathering the information for.
    /// </summary>
    public IList<OrganizationInfoModel> Organizations { get; internal set; }

    /// <summary>
    /// The total count of entries of organizations (to support pagination).
    /// </summary>
    public int TotalEntries { get; internal set; }
  }
}
