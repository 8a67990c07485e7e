/*
 * Creates a new IHttpClient on every call. Each overload builds on the simpler one, first setting
 * the content type and then the headers.
 */
using System.Collections.Generic;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Utils.Rest
{
    public class HttpClientFactory : IHttpClientFactory
    {
        #region P U B L I C  M E T H O D S

        public IHttpClient CreateHttpClient()
        {
            return new HttpClient();
        }

        public IHttpClient CreateHttpClient(string p_ContentType)
        {
            // A null or empty content type is rejected before any client is created.
            Precondition.NotEmpty(p_ContentType, () => p_ContentType);

            IHttpClient l_HttpClient = CreateHttpClient();
            l_HttpClient.ContentType = p_ContentType;
            return l_HttpClient;
        }

        public IHttpClient CreateHttpClient(string p_ContentType, Dictionary<string, string> p_Headers)
        {
            Precondition.NotEmpty(p_ContentType, () => p_ContentType);
            Precondition.NotNull(p_Headers, () => p_Headers);

            IHttpClient l_HttpClient = CreateHttpClient(p_ContentType);
            // Headers are applied only after the content-type overload has run, so both settings
            // end up on the same new client.
            l_HttpClient.Headers = p_Headers;
            return l_HttpClient;
        }

        #endregion
    }
}
