// Stand-in for the host's content-search start: an initialize processor that creates and initializes the configured indexes, so their update strategies listen from the start.
using System.Linq;
using Sitecore.Pipelines;

namespace Sitecore.ContentSearch.Pipelines.Initialize
{
    public class InitializeIndexes
    {
        public void Process(PipelineArgs args)
        {
            ContentSearchManager.Indexes.ToList();
        }
    }
}
