/*
 * Holds three DNS endpoint strings returned for an organization.
 */
namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
    public class GetOrganizationEndpointsResponse
    {
        /// <summary>
        /// Internal setters let only this assembly assign these values; other code can only read
        /// them.
        /// </summary>
        public string DistributedDns { get; internal set; }
        public string AdminDns { get; internal set; }
        public string AnalyticsDns { get; internal set; }

        public GetOrganizationEndpointsResponse()
        {
        }
    }
}
