// Stand-in for the host's Sitecore.Pipelines.HttpRequest.HttpRequestArgs: the arguments of the request pipelines, holding the request's context.
using System.Web;

namespace Sitecore.Pipelines.HttpRequest
{
    public class HttpRequestArgs : PipelineArgs
    {
        public HttpRequestArgs(HttpContext context)
        {
            Context = context;
        }

        public HttpContext Context { get; private set; }

        public HttpContextBase HttpContext => new HttpContextWrapper(Context);
    }
}
