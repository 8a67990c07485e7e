/*
 * Names of the pipelines run to handle HTTP retry exceptions, one for the platform and one for
 * search.
 */
namespace Aldevel.Framework.Utils.Rest
{
  public static class HttpRetryExceptionsPipelinesConstants
  {
    public const string PLATFORM_EXCEPTIONS_PIPELINE_NAME = @"httpRetry.PlatformExceptionsHandler";
    public const string SEARCH_EXCEPTIONS_PIPELINE_NAME = @"httpRetry.SearchExceptionsHandler";
  }
}
