/*
 * Describes one region: its identifiers, name and type, plus the main, region, API, analytics and
 * hosted search pages endpoints, all as strings.
 */
namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  public class RegionConfigModel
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
