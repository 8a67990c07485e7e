/*
 * Wraps an HttpRequestMessage behind an interface for reading headers, creating responses and
 * getting the request's correlation id.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;

using Aldevel.Framework.CNL;

namespace Aldevel.Service.Api.Framework.Wrappers
{
    public class HttpRequestMessageWrapper : IHttpRequestMessage
    {
        private readonly HttpRequestMessage m_RequestMessage;

        public HttpRequestMessageWrapper(HttpRequestMessage p_RequestMessage)
        {
            Precondition.NotNull(p_RequestMessage, () => p_RequestMessage);

            m_RequestMessage = p_RequestMessage;
        }

        public HttpRequestHeaders Headers
        {
            get { return m_RequestMessage.Headers; }
        }

        /// <summary>
        /// Uses the Web API CreateResponse extension. The body object must not be null, so an
        /// empty-bodied response cannot be made through this method.
        /// </summary>
        public HttpResponseMessage CreateResponse<T>(HttpStatusCode p_HttpStatusCode, T p_Object)
        {
            Precondition.NotNull(p_Object, () => p_Object);

            return m_RequestMessage.CreateResponse(p_HttpStatusCode, p_Object);
        }

        /// <summary>
        /// Web API extension that returns the id tying log entries to this request.
        /// </summary>
        public Guid GetCorrelationId()
        {
            return m_RequestMessage.GetCorrelationId();
        }
    }
}
