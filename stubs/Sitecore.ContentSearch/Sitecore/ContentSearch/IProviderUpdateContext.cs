// Stand-in for the host's Sitecore.ContentSearch.IProviderUpdateContext: the context an index's crawlers add, update and delete documents through.
using System.Threading.Tasks;
using Sitecore.ContentSearch.Linq.Common;

namespace Sitecore.ContentSearch
{
    public interface IProviderUpdateContext : IProviderOperationContext
    {
        bool IsParallel { get; }

        ParallelOptions ParallelOptions { get; }

        ICommitPolicyExecutor CommitPolicyExecutor { get; }

        void Delete(IIndexableUniqueId id);

        void Delete(IIndexableId id);

        void AddDocument(object itemToAdd, IExecutionContext executionContext);

        void AddDocument(object itemToAdd, params IExecutionContext[] executionContexts);

        void UpdateDocument(object itemToUpdate, object criteriaForUpdate, IExecutionContext executionContext);

        void UpdateDocument(object itemToUpdate, object criteriaForUpdate, params IExecutionContext[] executionContexts);
    }
}
