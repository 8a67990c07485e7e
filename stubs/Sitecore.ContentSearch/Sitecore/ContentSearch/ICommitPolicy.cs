// Stand-in for the host's Sitecore.ContentSearch.ICommitPolicy: tells when an update context should commit.
namespace Sitecore.ContentSearch
{
    public interface ICommitPolicy
    {
        bool ShouldCommit { get; }

        void IndexModified(IProviderUpdateContext context, object indexable, IndexOperation operation);

        void Committed();
    }
}
