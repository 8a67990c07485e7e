// Stand-in for the host's Sitecore.ContentSearch.IndexEntryOperationContext: what changed on an item, so a crawler knows what else to update.
using System;

namespace Sitecore.ContentSearch
{
    public class IndexEntryOperationContext
    {
        public bool NeedUpdateChildren { get; set; }

        public bool NeedUpdateAllLanguages { get; set; }

        public bool NeedUpdateAllVersions { get; set; }

        public bool NeedUpdatePreviousVersion { get; set; }

        public Guid OldParentId { get; set; }
    }
}
