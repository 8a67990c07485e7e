// Stand-in for the host's Sitecore.ContentSearch.CommitPolicyExecutor: commits when any of its policies says so.
using System.Collections.Generic;
using System.Linq;

namespace Sitecore.ContentSearch
{
    public class CommitPolicyExecutor : ICommitPolicyExecutor
    {
        private readonly List<ICommitPolicy> policies = new List<ICommitPolicy>();

        public void AddCommitPolicy(ICommitPolicy policy)
        {
            policies.Add(policy);
        }

        public bool ShouldCommit => policies.Any(policy => policy.ShouldCommit);

        public void IndexModified(IProviderUpdateContext context, object indexable, IndexOperation operation)
        {
            policies.ForEach(policy => policy.IndexModified(context, indexable, operation));
        }

        public void Committed()
        {
            policies.ForEach(policy => policy.Committed());
        }
    }
}
