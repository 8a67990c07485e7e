/*
 * Outgoing HTTP response: settable content type, encoding, status code and description, along with
 * cookies, headers, the output stream, and Write for string content.
 */
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Web;

namespace Aldevel.Framework.Http
{
    public interface IHttpResponse
    {
        string ContentType { get; set; }
        Encoding ContentEncoding { get; set; }

        HttpCookieCollection Cookies { get; }

        NameValueCollection Headers { get; }

        Stream OutputStream { get; }

        int StatusCode { get; set; }

        string StatusDescription { get; set; }

        void Write(string p_Content);
    }
}
