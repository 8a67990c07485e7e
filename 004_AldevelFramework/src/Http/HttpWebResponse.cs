/*
 * Wraps a System.Net.HttpWebResponse behind IHttpWebResponse, so callers reach its status,
 * headers, cookies, encoding and body stream through an interface. Every member forwards directly
 * to the wrapped response, which the constructor requires to be non-null and which never changes
 * afterward.
 */
using System.Net;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Http
{
    public class HttpWebResponse : IHttpWebResponse
    {
        private readonly System.Net.HttpWebResponse m_HttpWebResponse;

        public string ContentEncoding
        {
            get { return m_HttpWebResponse.ContentEncoding; }
        }

        public CookieCollection Cookies
        {
            get { return m_HttpWebResponse.Cookies; }
        }

        public WebHeaderCollection Headers
        {
            get { return m_HttpWebResponse.Headers; }
        }

        public HttpStatusCode StatusCode
        {
            get { return m_HttpWebResponse.StatusCode; }
        }

        public string StatusDescription
        {
            get { return m_HttpWebResponse.StatusDescription; }
        }

        public HttpWebResponse(System.Net.HttpWebResponse p_HttpWebResponse)
        {
            Precondition.NotNull(p_HttpWebResponse, () => p_HttpWebResponse);

            m_HttpWebResponse = p_HttpWebResponse;
        }

        public void Close()
        {
            m_HttpWebResponse.Close();
        }

        /// <summary>
        /// Hands back the wrapped response's own stream rather than a copy, so reading it consumes
        /// the response body.
        /// </summary>
        public System.IO.Stream GetResponseStream()
        {
            return m_HttpWebResponse.GetResponseStream();
        }
    }
}
