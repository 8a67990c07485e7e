// Stand-in for the host's Sitecore.ContentSearch.Pipelines.QueryGlobalFilters.QueryGlobalFiltersArgs: a query the global filter processors may narrow.
using System;
using System.Collections.Generic;
using System.Linq;
using Sitecore.ContentSearch.Linq.Common;
using Sitecore.Pipelines;

namespace Sitecore.ContentSearch.Pipelines.QueryGlobalFilters
{
    public class QueryGlobalFiltersArgs : PipelineArgs
    {
        public QueryGlobalFiltersArgs(IQueryable query, Type itemType, IList<IExecutionContext> executionContexts)
        {
            Query = query;
            ItemType = itemType;
            ExecutionContexts = executionContexts;
        }

        public IQueryable Query { get; set; }

        public Type ItemType { get; }

        public IList<IExecutionContext> ExecutionContexts { get; }
    }
}
