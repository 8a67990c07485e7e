/*
 * Read-only settings for the proxy: endpoint URIs, a request timeout, switches for site
 * authentication and cookie copying, and the credential, token-lifetime and guest-identity values.
 */
using System;

namespace Aldevel.Search.Api.Proxy
{
    interface IProxyAppSettings
    {
        Uri SearchApiUri { get; }
        Uri AnalyticsUri { get; }
        Uri DefaultCloudSearchApiUri { get; }
        TimeSpan RequestTimeout { get; }
        bool UseSiteAuthentication { get; }
        bool CopyCookiesForOutgoingRequests { get; }

        string ApplicationSecret { get; }
        string ApiKey { get; }
        TimeSpan SearchTokenExpiration { get; }
        string SecurityProvider { get; }
        string GuestUser { get; }
        string GuestUserType { get; }
        string GuestSecurityProvider { get; }
    }
}
