using Aldevel.Framework.Utils;

namespace Aldevel.Framework.Http
{
	public class HttpRequestUserAgentResolver : IHttpRequestUserAgentResolver
	{
		public bool IsAldevelUserAgent(string p_UserAgent)
		{
			// Comparison ignores case, so "aldevel sitecore search provider" also matches. Null or
			// empty is never a match.
			return !string.IsNullOrEmpty(p_UserAgent) && p_UserAgent.EqualsIgnoreCase("Aldevel Sitecore Search Provider");
		}
	}
}
