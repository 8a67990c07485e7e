// Stand-in for the host's Sitecore.ContentSearch.IProviderSearchContext: the context a site developer's LINQ queries start from.
using System;
using System.Collections.Generic;
using System.Linq;
using Sitecore.ContentSearch.Linq.Common;
using Sitecore.ContentSearch.Security;

namespace Sitecore.ContentSearch
{
    public interface IProviderSearchContext : IDisposable
    {
        ISearchIndex Index { get; }

        bool ConvertQueryDatesToUtc { get; set; }

        SearchSecurityOptions SecurityOptions { get; }

        IQueryable<TItem> GetQueryable<TItem>();

        IQueryable<TItem> GetQueryable<TItem>(IExecutionContext executionContext);

        IQueryable<TItem> GetQueryable<TItem>(params IExecutionContext[] executionContexts);

        IEnumerable<SearchIndexTerm> GetTermsByFieldName(string fieldName, string prefix);
    }
}
