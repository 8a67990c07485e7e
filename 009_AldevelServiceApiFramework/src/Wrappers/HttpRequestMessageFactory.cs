/*
 * Creates a new IHttpRequestMessage wrapper for each request passed in, and rejects null.
 */
using System.Net.Http;

using Aldevel.Framework.CNL;

namespace Aldevel.Service.Api.Framework.Wrappers
{
    public class HttpRequestMessageFactory : IHttpRequestMessageFactory
    {
        public IHttpRequestMessage CreateHttpRequestMessageWrapper(HttpRequestMessage p_Request)
        {
            Precondition.NotNull(p_Request, () => p_Request);

            return new HttpRequestMessageWrapper(p_Request);
        }
    }
}
