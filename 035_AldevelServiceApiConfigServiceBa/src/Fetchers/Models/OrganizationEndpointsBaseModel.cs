/*
 * Plain data holder for three DNS strings, each settable and readable independently, with no
 * validation.
 */
namespace Aldevel.Service.Api.ConfigServiceBase.Fetchers.Models
{
    class OrganizationEndpointsBaseModel
    {
        public string DistributedDns { get; set; }
        public string AdminDns { get; set; }
        public string AnalyticsDns { get; set; }
    }
}
