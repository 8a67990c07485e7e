/*
 * Creates HTTP clients, optionally with a preset content type.
 */
namespace Aldevel.Framework.Utils.Rest
{
  public interface IHttpClientFactory
  {
    IHttpClient CreateHttpClient();
    IHttpClient CreateHttpClient(string p_ContentType);
  }
}
