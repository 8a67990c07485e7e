/*
 * Wraps an IHttpClientFactory to make HTTP clients preset for JSON or octet-stream content; the
 * public constructor uses a default HttpClientFactory, while the internal one accepts any factory.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils.Rest;

namespace Aldevel.CloudPlatformClientBase.Communication
{
  public class CloudPlatformHttpClientFactory : ICloudPlatformHttpClientFactory
  {
    private readonly IHttpClientFactory m_HttpClientFactory;

    public CloudPlatformHttpClientFactory() : this(new HttpClientFactory())
    {
    }
    
    internal CloudPlatformHttpClientFactory(IHttpClientFactory p_HttpClientFactory)
    {
      Precondition.NotNull(p_HttpClientFactory, () => p_HttpClientFactory);

      m_HttpClientFactory = p_HttpClientFactory;
    }

    public IHttpClient CreateJsonHttpClient()
    {
      // Every JSON client, with or without authorization, starts from this call.
      return m_HttpClientFactory.CreateHttpClient("application/json");
    }

    public IHttpClient CreateAuthorizedJsonHttpClient(string p_ApiKey)
    {
      Precondition.NotEmpty(p_ApiKey, () => p_ApiKey);

      var jsonHttpClient = CreateJsonHttpClient();

      // The key goes into the Authorization header as a bearer token on a fresh JSON client, which
      // is why an empty key is rejected above.
      jsonHttpClient.Headers["Authorization"] = "Bearer " + p_ApiKey;

      return jsonHttpClient;
    }

    public IHttpClient CreateOctetStreamHttpClient()
    {
      var octetStreamClient = m_HttpClientFactory.CreateHttpClient("application/octet-stream");

      //to ensure server-side encryption
      octetStreamClient.Headers["x-amz-server-side-encryption"] = "AES256";
      
      return octetStreamClient;
    }
  }
}
