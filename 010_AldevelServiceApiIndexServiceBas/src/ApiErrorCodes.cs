/*
 * Groups the string error codes the API returns, nested by area: fields and licensing.
 */
namespace Aldevel.Service.Api.IndexServiceBase
{
  internal static class ApiErrorCodes
  {
    internal static class Fields
    {
      public const string INVALID_FIELD = "INVALID_FIELD";
    }

    internal static class Licensing
    {
      public const string CLOUD_ONLY_FEATURE = "CLOUD_ONLY_FEATURE";
    }
  }
}
