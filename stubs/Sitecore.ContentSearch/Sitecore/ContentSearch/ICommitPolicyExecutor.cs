// Stand-in for the host's Sitecore.ContentSearch.ICommitPolicyExecutor: holds the commit policies of an update context.
namespace Sitecore.ContentSearch
{
    public interface ICommitPolicyExecutor
    {
        void AddCommitPolicy(ICommitPolicy policy);

        bool ShouldCommit { get; }

        void IndexModified(IProviderUpdateContext context, object indexable, IndexOperation operation);

        void Committed();
    }
}
