// Stand-in for the host's Sitecore.ContentSearch.IIndexDocumentPropertyMapper: turns a search document into a result object.
using System.Collections.Generic;
using Sitecore.ContentSearch.Linq.Common;
using Sitecore.ContentSearch.Linq.Methods;
using Sitecore.ContentSearch.Security;

namespace Sitecore.ContentSearch
{
    public interface IIndexDocumentPropertyMapper<in TDocument>
    {
        TElement MapToType<TElement>(TDocument document, SelectMethod selectMethod, IEnumerable<IFieldQueryTranslator> virtualFieldProcessors, SearchSecurityOptions securityOptions);

        TElement MapToType<TElement>(TDocument document, SelectMethod selectMethod, IEnumerable<IFieldQueryTranslator> virtualFieldProcessors, IEnumerable<IExecutionContext> executionContexts, SearchSecurityOptions securityOptions);
    }
}
