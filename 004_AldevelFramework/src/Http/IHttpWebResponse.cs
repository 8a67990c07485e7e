/*
 * HTTP response abstraction with encoding, cookies, headers, status and description;
 * GetResponseStream gives the body and Close ends the response.
 */
using System.IO;
using System.Net;

namespace Aldevel.Framework.Http
{
    public interface IHttpWebResponse
    {
        string ContentEncoding { get; }
        CookieCollection Cookies { get; }

        WebHeaderCollection Headers { get; }

        HttpStatusCode StatusCode { get; }

        string StatusDescription { get; }

        void Close();

        Stream GetResponseStream();
    }
}
