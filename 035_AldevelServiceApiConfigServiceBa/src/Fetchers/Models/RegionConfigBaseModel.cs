/*
 * Describes one region: its name, type and identifier, plus the endpoint strings for main, API,
 * analytics, hosted search pages and the region itself. Every property is a public string that
 * stays null unless it is set.
 */
using System.Diagnostics.CodeAnalysis;

namespace Aldevel.Service.Api.ConfigServiceBase.Fetchers.Models
{
  [ExcludeFromCodeCoverage]
  internal class RegionConfigBaseModel
  {
    public string AnalyticsEndpoint { get; set; }

    public string ApiEndpoint { get; set; }

    public string HostedSearchPagesEndpoint { get; set; }

    public string MainEndpoint { get; set; }

    public string Region { get; set; }

    public string RegionEndpoint { get; set; }

    public string RegionName { get; set; }

    public string RegionType { get; set; }
  }
}
