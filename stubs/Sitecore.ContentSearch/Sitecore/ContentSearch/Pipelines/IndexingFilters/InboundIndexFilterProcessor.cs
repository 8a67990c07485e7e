// Stand-in for the host's Sitecore.ContentSearch.Pipelines.IndexingFilters.InboundIndexFilterProcessor: a processor of the inbound indexing filter pipeline.
namespace Sitecore.ContentSearch.Pipelines.IndexingFilters
{
    public abstract class InboundIndexFilterProcessor
    {
        public abstract void Process(InboundIndexFilterArgs args);
    }
}
