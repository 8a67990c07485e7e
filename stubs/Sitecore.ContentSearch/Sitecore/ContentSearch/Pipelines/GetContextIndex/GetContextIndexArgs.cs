// Stand-in for the host's Sitecore.ContentSearch.Pipelines.GetContextIndex.GetContextIndexArgs: the indexable whose index the contentSearch.getContextIndex pipeline names in Result.
using Sitecore.Pipelines;

namespace Sitecore.ContentSearch.Pipelines.GetContextIndex
{
    public class GetContextIndexArgs : PipelineArgs
    {
        public GetContextIndexArgs(IIndexable indexable)
        {
            Indexable = indexable;
        }

        public IIndexable Indexable { get; private set; }

        public string Result { get; set; }
    }
}
