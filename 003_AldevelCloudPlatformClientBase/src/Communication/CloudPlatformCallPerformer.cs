/*
 * Sends HTTP calls to the Cloud Platform through two clients that the constructor builds once from
 * the factory. String bodies and every GET, POST and DELETE go through the JSON client, whose
 * bearer token is taken from the configuration. Only the byte-array PUT uses the octet-stream
 * client. That client carries a server-side encryption header, and this code adds no Authorization
 * header to it.
 */
using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Utils.Rest;

namespace Aldevel.CloudPlatformClientBase.Communication
{
    /// <summary>
    /// Perform HTTP call to the Cloud Platform, authenticate using the Api key
    /// given.
    /// </summary>
    [Obsolete("Use \"HttpClient\" instead.")]
    public class CloudPlatformCallPerformer : ICloudPlatformCallPerformer
    {
        /// <summary>
        /// Both clients are created in the constructor and reused for every call, so their headers
        /// stay fixed for the life of this object.
        /// </summary>
        private readonly IHttpClient m_HttpClientJson;
        private readonly IHttpClient m_HttpClientOctetStream;
        private readonly CloudPlatformConfiguration m_Configuration;

        /// <summary>
        /// Construct a new CloudPlatformCallPerformer used to communicate with the Cloud Platform.
        /// </summary>
        /// <param name="p_HttpClientFactory">HTTP Client Factory used to create instances of HttpClient</param>
        /// <param name="p_Configuration">API Configuration</param>
        public CloudPlatformCallPerformer(IHttpClientFactory p_HttpClientFactory, CloudPlatformConfiguration p_Configuration)
        {
            Precondition.NotNull(p_HttpClientFactory, () => p_HttpClientFactory);
            Precondition.NotNull(p_Configuration, () => p_Configuration);

            // The configuration must be stored before the clients are created, because
            // CreateHttpClientForJson reads it through GetApiKey; otherwise m_Configuration would
            // still be null there.
            m_Configuration = p_Configuration;
            m_HttpClientJson = CreateHttpClientForJson(p_HttpClientFactory);
            m_HttpClientOctetStream = CreateHttpClientForOctetStream(p_HttpClientFactory);
        }
        #region ICloudPlatformCallPerformer implementation

        /// <summary>
        /// Send a GET request to the Cloud Platform.
        /// </summary>
        /// <param name="p_Endpoint">API endpoint corresponding to a Cloud Platform web service</param>
        /// <returns>Returns the body as a string.</returns>
        public string PerformGetCall(string p_Endpoint)
        {
            Precondition.NotEmpty(p_Endpoint, () => p_Endpoint);

            return m_HttpClientJson.Get(p_Endpoint);
        }

        public string PerformPostCall(string p_Endpoint, string p_RequestContent)
        {
            Precondition.NotEmpty(p_Endpoint, () => p_Endpoint);

            return m_HttpClientJson.Post(p_Endpoint, p_RequestContent);
        }

        public void PerformUpdateCall(string p_Endpoint, string p_RequestContent)
        {
            Precondition.NotEmpty(p_Endpoint, () => p_Endpoint);

            m_HttpClientJson.Put(p_Endpoint, p_RequestContent);
        }

        public void PerformUpdateCall(string p_Endpoint, byte[] p_RequestContent)
        {
            Precondition.NotEmpty(p_Endpoint, () => p_Endpoint);
            Precondition.NotNull(p_RequestContent, () => p_RequestContent);

            // Raw bytes are sent with the octet-stream client, so this overload is the only call
            // that carries the encryption header.
            m_HttpClientOctetStream.PutRaw(p_Endpoint, p_RequestContent);
        }

        public void PerformDeleteCall(string p_Endpoint)
        {
            Precondition.NotEmpty(p_Endpoint, () => p_Endpoint);

            m_HttpClientJson.Delete(p_Endpoint);
        }

        public void PerformDeleteCall(string p_Endpoint, string p_RequestContent)
        {
            Precondition.NotEmpty(p_Endpoint, () => p_Endpoint);

            m_HttpClientJson.Delete(p_Endpoint, p_RequestContent);
        }
        #endregion

        #region Private methods

        private IHttpClient CreateHttpClientForJson(IHttpClientFactory p_HttpClientFactory)
        {
            IHttpClient httpClient = p_HttpClientFactory.CreateHttpClient("application/json");
            // The key is read only once, here, so a later change to the configuration's ApiKey
            // does not reach requests sent by this object.
            httpClient.Headers["Authorization"] = "Bearer " + GetApiKey();

            return httpClient;
        }

        private IHttpClient CreateHttpClientForOctetStream(IHttpClientFactory p_HttpClientFactory)
        {
            IHttpClient httpClient = p_HttpClientFactory.CreateHttpClient("application/octet-stream");
            // This is the Amazon S3 header that asks the storage service to encrypt the uploaded
            // object with AES-256.
            httpClient.Headers["x-amz-server-side-encryption"] = "AES256";

            return httpClient;
        }

        private string GetApiKey()
        {
            return m_Configuration.ApiKey;
        }

        #endregion
    }
}
