// Stand-in for the host's Sitecore.Pipelines.PreprocessRequest.PreprocessRequestArgs: the arguments of the preprocessRequest pipeline, holding the request's context.
using System.Web;

namespace Sitecore.Pipelines.PreprocessRequest
{
    public class PreprocessRequestArgs : PipelineArgs
    {
        public PreprocessRequestArgs(HttpContext context)
        {
            Context = context;
        }

        public HttpContext Context { get; private set; }
    }
}
