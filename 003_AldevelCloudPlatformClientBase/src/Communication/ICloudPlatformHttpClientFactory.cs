/*
 * Contract for creating HTTP clients: plain JSON, JSON carrying an API key, and octet-stream.
 */
using Aldevel.Framework.Utils.Rest;


namespace Aldevel.CloudPlatformClientBase.Communication
{
    public interface ICloudPlatformHttpClientFactory
    {
        IHttpClient CreateJsonHttpClient();

        IHttpClient CreateAuthorizedJsonHttpClient(string p_ApiKey);

        IHttpClient CreateOctetStreamHttpClient();
    }
}
