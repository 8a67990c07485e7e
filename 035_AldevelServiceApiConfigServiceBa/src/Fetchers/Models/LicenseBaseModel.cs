/*
 * License details: edition, product and license type names, a cloud flag and the content limits.
 * The setters are internal, so code outside this assembly can only read them.
 */
using System.Diagnostics.CodeAnalysis;

namespace Aldevel.Service.Api.ConfigServiceBase.Fetchers.Models
{
  [ExcludeFromCodeCoverage]
  internal class LicenseBaseModel
  {
    public string EditionName { get; internal set; }

    public bool IsCloud { get; internal set; }

    public string LicenseType { get; internal set; }

    public string ProductName { get; internal set; }

    public ContentLimitsBaseModel ContentLimits { get; internal set; }
  }
}
