/*
 * Answers two questions about the current execution: whether the call stack passes through a
 * Sitecore computed index field, and whether the current HTTP request comes from a user agent the
 * resolver recognizes. Instances are built per call by AldevelContextProvider and hold the HTTP
 * context captured at that moment, which may be null.
 */
using System.Diagnostics;
using System.Linq;
using Aldevel.Framework.Collections;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Http;
using Sitecore.ContentSearch.ComputedFields;
using Sitecore.Diagnostics;

namespace Aldevel.Framework.Utils
{
    public class AldevelContext : IAldevelContext
    {
        private readonly IHttpContext m_HttpContext;
        private readonly IHttpRequestUserAgentResolver m_HttpRequestUserAgentResolver;

        public bool IsInComputedField
        {
            get
            {
                // A new stack trace is captured on every read, so each check costs a full stack
                // walk.
                StackTrace stackTrace = new StackTrace();
                StackFrame[] frames = stackTrace.GetFrames();

                return frames != null && frames.SelectOrDefault().Any(IsFrameInComputedField);
            }
        }

        public bool IsRenderingQuickView
        {
            get
            {
                // Each link is checked in order, so a missing context, request or user agent
                // yields false before the resolver is ever called.
                return m_HttpContext != null && m_HttpContext.Request != null && !string.IsNullOrEmpty(m_HttpContext.Request.UserAgent) && m_HttpRequestUserAgentResolver.IsAldevelUserAgent(m_HttpContext.Request.UserAgent);
            }
        }

        internal AldevelContext(IHttpContext p_HttpContext, IHttpRequestUserAgentResolver p_HttpRequestUserAgentResolver)
        {
            Precondition.NotNull(p_HttpRequestUserAgentResolver, () => p_HttpRequestUserAgentResolver);

            m_HttpContext = p_HttpContext;
            m_HttpRequestUserAgentResolver = p_HttpRequestUserAgentResolver;
        }

        private bool IsFrameInComputedField(StackFrame p_Frame)
        {
            var methodBase = p_Frame.GetMethod();

            return (methodBase != null && methodBase.DeclaringType != null && typeof(IComputedIndexField).IsAssignableFrom(methodBase.DeclaringType));
        }
    }
}
