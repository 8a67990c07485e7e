/*
 * Read-only view of an incoming HTTP request: cookies, headers, content type, paths, method, body
 * stream, URL, user agent and client address. It adds flags that classify the request as
 * analytics, query suggest, search or token.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Web;

namespace Aldevel.Framework.Http
{
    public interface IHttpRequest
    {
        HttpCookieCollection Cookies { get; }

        NameValueCollection Headers { get; }

        string ContentType { get; }

        string FilePath { get; }

        string HttpMethod { get; }

        Stream InputStream { get; }

        bool IsAnalyticsRequest { get; }

        bool IsQuerySuggestRequest { get; }

        bool IsSearchRequest { get; }

        bool IsTokenRequest { get; }

        string PathInfo { get; }

        Uri Url { get; }

        string UserAgent { get; }

        string UserHostAddress { get; }
    }
}
