/*
 * Picks the context index for an indexable by delegating to FetchAldevelIndexUtilities, handing it
 * the base class lookup as a delegate.
 */
using Aldevel.SearchProvider.Utils;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Pipelines.GetContextIndex;

namespace Aldevel.SearchProvider.Processors {
    public class FetchAldevelIndex : FetchIndex {
        protected override string GetContextIndex(IIndexable p_Indexable, GetContextIndexArgs p_Args) {
            return new FetchAldevelIndexUtilities().GetIndexName(p_Indexable, p_Args, base.GetContextIndex);
        }
    }
}
