/*
 * Exposes only MapPath from a System.Web server utility, forwarding the virtual path unchanged.
 */
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Http
{
	public class HttpServerUtility : IHttpServerUtility
	{
		private readonly System.Web.HttpServerUtility m_ServerUtility;

		/// <summary>
		/// Internal, so instances come from within this assembly, for example from
		/// HttpContext.Server.
		/// </summary>
		internal HttpServerUtility(System.Web.HttpServerUtility p_ServerUtility)
		{
			Precondition.NotNull(p_ServerUtility, () => () => p_ServerUtility);
			this.m_ServerUtility = p_ServerUtility;
		}

		public string MapPath(string p_Path)
		{
			return this.m_ServerUtility.MapPath(p_Path);
		}
	}
}
