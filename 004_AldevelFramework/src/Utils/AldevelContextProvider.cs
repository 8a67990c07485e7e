/*
 * The parameterless constructor wires the default HttpContextProvider and
 * HttpRequestUserAgentResolver, while the internal constructor lets both be substituted. The
 * single resolver is shared by every context handed out, and only the HTTP context is fetched
 * fresh in GetCurrent.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Http;

namespace Aldevel.Framework.Utils
{
    /// <summary>
    /// Builds a new AldevelContext on each call, bound to whatever HTTP context is current at that
    /// moment.
    /// </summary>
    public class AldevelContextProvider : IAldevelContextProvider
    {
        private readonly IHttpContextProvider m_HttpContextProvider;
        private readonly IHttpRequestUserAgentResolver m_HttpRequestUserAgentResolver;

        public AldevelContextProvider()
        : this(new HttpContextProvider(), new HttpRequestUserAgentResolver())
        {
        }

        internal AldevelContextProvider(IHttpContextProvider p_HttpContextProvider, IHttpRequestUserAgentResolver p_HttpRequestUserAgentResolver)
        {
            Precondition.NotNull(p_HttpContextProvider, () => p_HttpContextProvider);

            Precondition.NotNull(p_HttpRequestUserAgentResolver, () => p_HttpRequestUserAgentResolver);

            m_HttpContextProvider = p_HttpContextProvider;
            m_HttpRequestUserAgentResolver = p_HttpRequestUserAgentResolver;
        }

        public IAldevelContext GetCurrent()
        {
            // The HTTP context may be null here; AldevelContext accepts that and then reports
            // IsRenderingQuickView as false.
            return new AldevelContext(m_HttpContextProvider.GetCurrent(), m_HttpRequestUserAgentResolver);
        }
    }
}
