// Stand-in for the host's Sitecore.ContentSearch.Pipelines.IndexingFilters.InboundIndexFilterArgs: the arguments of the inbound indexing filter pipeline; a processor excludes the indexable.
using Sitecore.Pipelines;

namespace Sitecore.ContentSearch.Pipelines.IndexingFilters
{
    public class InboundIndexFilterArgs : PipelineArgs
    {
        public InboundIndexFilterArgs(IIndexable indexableToIndex)
        {
            IndexableToIndex = indexableToIndex;
        }

        public IIndexable IndexableToIndex { get; private set; }

        public bool IsExcluded { get; set; }
    }
}
