/*
 * Mirror of HttpWebRequest settings and calls, created by IHttpWebRequestFactory. It covers
 * redirects, accept, decompression, content type, cookies, credentials, headers, keep-alive,
 * method, referer, timeout and user agent, with GetRequestStream for a body and GetResponse for
 * the reply.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Aldevel.Framework.Http
{
    public interface IHttpWebRequest
    {
        bool AllowAutoRedirect { get; set; }

        string Accept { get; set; }

        DecompressionMethods AutomaticDecompression { get; set; }

        string ContentType { get; set; }

        CookieContainer CookieContainer { get; set; }

        ICredentials Credentials { get; set; }

        WebHeaderCollection Headers { get; }

        bool KeepAlive { get; set; }
        string Method { get; set; }

        string Referer { get; set; }

        Uri RequestUri { get; }

        int Timeout { get; set; }

        string UserAgent { get; set; }

        Stream GetRequestStream();
        IHttpWebResponse GetResponse();
    }
}
