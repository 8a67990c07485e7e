/*
 * Forwards IHttpResponse members to one System.Web response. Setters write straight through and
 * the wrapper keeps no state of its own, so a change made here is the same as a change made
 * directly on the wrapped response. Each HttpContext.Response read creates a new instance over the
 * same response.
 */
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Http
{
	public class HttpResponse : IHttpResponse
	{
		private readonly System.Web.HttpResponse m_HttpResponse;

		public string ContentType
		{
			get
			{
				return this.m_HttpResponse.ContentType;
			}
			set
			{
				this.m_HttpResponse.ContentType = value;
			}
		}

		public System.Text.Encoding ContentEncoding
		{
			get
			{
				return this.m_HttpResponse.ContentEncoding;
			}
			set
			{
				this.m_HttpResponse.ContentEncoding = value;
			}
		}

		public System.Web.HttpCookieCollection Cookies
		{
			get
			{
				return this.m_HttpResponse.Cookies;
			}
		}

		public System.Collections.Specialized.NameValueCollection Headers
		{
			get
			{
				return this.m_HttpResponse.Headers;
			}
		}

		public System.IO.Stream OutputStream
		{
			get
			{
				return this.m_HttpResponse.OutputStream;
			}
		}

		/// <summary>
		/// Status code and description must be set before output is flushed to the client, because
		/// the wrapped response raises an error once headers are sent.
		/// </summary>
		public int StatusCode
		{
			get
			{
				return this.m_HttpResponse.StatusCode;
			}
			set
			{
				this.m_HttpResponse.StatusCode = value;
			}
		}

		public string StatusDescription
		{
			get
			{
				return this.m_HttpResponse.StatusDescription;
			}
			set
			{
				this.m_HttpResponse.StatusDescription = value;
			}
		}

		public HttpResponse(System.Web.HttpResponse p_HttpResponse)
		{
			Precondition.NotNull(p_HttpResponse, () => () => p_HttpResponse);
			this.m_HttpResponse = p_HttpResponse;
		}

		public void Write(string p_Content)
		{
			this.m_HttpResponse.Write(p_Content);
		}
	}
}
