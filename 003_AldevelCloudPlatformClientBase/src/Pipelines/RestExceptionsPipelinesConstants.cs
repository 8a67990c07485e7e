/*
 * Holds the name of the pipeline that handles REST exceptions during indexing.
 */
namespace Aldevel.CloudPlatformClientBase.Pipelines
{
    public static class RestExceptionsPipelinesConstants
    {
        public const string INDEXING_REST_EXCEPTIONS_PIPELINE_NAME = "indexingRestExceptionsHandler";
    }
}
