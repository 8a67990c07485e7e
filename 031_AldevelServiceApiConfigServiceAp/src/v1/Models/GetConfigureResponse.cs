/*
 * Groups the organization, Sitecore credentials, document options, farm and proxy responses into
 * one result. Each part can be set only within this assembly.
 */
namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  public class GetConfigureResponse
  {
    public GetOrganizationResponse Organization { get; internal set; }
    public GetSitecoreCredentialsResponse SitecoreCredentials { get; internal set; }
    public GetDocumentOptionsResponse DocumentOptions { get; internal set; }
    public GetFarmResponse Farm { get; internal set; }
    public GetProxyResponse Proxy { get; internal set; }
  }
}
