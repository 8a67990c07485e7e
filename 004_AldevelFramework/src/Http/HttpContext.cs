/*
 * Adapts the ASP.NET request context to IHttpContext by holding one System.Web.HttpContext and
 * forwarding to it. Request, Response and Server build a fresh wrapper on every read, while User
 * and Items are passed through unwrapped.
 */
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Http
{
	public class HttpContext : IHttpContext
	{
		private readonly System.Web.HttpContext m_Context;

		/// <summary>
		/// Each read returns a new wrapper, so two reads are never reference-equal even though they
		/// share the same underlying request.
		/// </summary>
		public IHttpRequest Request
		{
			get
			{
				return new HttpRequest(this.m_Context.Request);
			}
		}

		public IHttpResponse Response
		{
			get
			{
				return new HttpResponse(this.m_Context.Response);
			}
		}

		public IHttpServerUtility Server
		{
			get
			{
				return new HttpServerUtility(this.m_Context.Server);
			}
		}

		public System.Security.Principal.IPrincipal User
		{
			get
			{
				return this.m_Context.User;
			}
		}

		public System.Collections.IDictionary Items
		{
			get
			{
				return this.m_Context.Items;
			}
		}

		public HttpContext(System.Web.HttpContext p_HttpContext)
		{
			Precondition.NotNull(p_HttpContext, () => () => p_HttpContext);
			this.m_Context = p_HttpContext;
		}

		public void RewritePath(string p_FilePath, string p_PathInfo, string p_QueryString)
		{
			this.m_Context.RewritePath(p_FilePath, p_PathInfo, p_QueryString);
		}
	}
}
