// Stand-in for the host's Sitecore.Pipelines.CorePipelineFactory: the pipeline of a name when the host config has it, else null.
using Sitecore.Configuration;

namespace Sitecore.Pipelines
{
    public static class CorePipelineFactory
    {
        public static CorePipeline GetPipeline(string pipelineName, string pipelineDomain)
        {
            var node = Factory.GetConfigNode("pipelines/" + pipelineName) ?? Factory.GetConfigNode("pipelines/group/pipelines/" + pipelineName)
                ?? Factory.GetConfigNode("processors/" + pipelineName);
            return node == null ? null : new CorePipeline(pipelineName);
        }
    }
}
