/*
 * Content limits of a license. Only the security provider count is carried.
 */
using System.Diagnostics.CodeAnalysis;

namespace Aldevel.Service.Api.ConfigServiceBase.Fetchers.Models
{
  [ExcludeFromCodeCoverage]
  internal class ContentLimitsBaseModel
  {
    public long NumberOfSecurityProviders { get; internal set; }
  }
}
