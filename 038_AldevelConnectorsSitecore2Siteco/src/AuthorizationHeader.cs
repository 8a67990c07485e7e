/*
 * SOAP header type carrying Sitecore credentials and a cache token string with a web service call.
 */
using System.Web.Services.Protocols;
using Aldevel.Connectors.Sitecore2.SitecoreWebService.Security;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService
{
    public class AuthorizationHeader : SoapHeader
    {
        public SitecoreCredentials Credentials;
        public string CacheToken;
    }
}
