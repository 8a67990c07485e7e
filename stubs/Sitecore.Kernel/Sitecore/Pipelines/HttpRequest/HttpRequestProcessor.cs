// Stand-in for the host's Sitecore.Pipelines.HttpRequest.HttpRequestProcessor: the base of the request pipelines' processors.
namespace Sitecore.Pipelines.HttpRequest
{
    public abstract class HttpRequestProcessor
    {
        public abstract void Process(HttpRequestArgs args);
    }
}
