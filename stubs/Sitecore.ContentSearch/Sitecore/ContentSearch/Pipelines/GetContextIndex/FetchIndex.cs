// Stand-in for the host's Sitecore.ContentSearch.Pipelines.GetContextIndex.FetchIndex: a contentSearch.getContextIndex processor that names the index of the args' indexable when none is named yet.
namespace Sitecore.ContentSearch.Pipelines.GetContextIndex
{
    public class FetchIndex
    {
        public virtual void Process(GetContextIndexArgs args)
        {
            if (string.IsNullOrEmpty(args.Result))
            {
                args.Result = GetContextIndex(args.Indexable, args);
            }
        }

        // The host's own lookup knows no index here: the configured processors name it.
        protected virtual string GetContextIndex(IIndexable indexable, GetContextIndexArgs args)
        {
            return null;
        }
    }
}
