// Stand-in for the host's Sitecore.ContentSearch.DefaultDocumentMapper: the base of a provider's mapper from search documents to result objects.
using System;
using System.Collections.Generic;
using Sitecore.ContentSearch.Linq.Common;
using Sitecore.ContentSearch.Linq.Methods;
using Sitecore.ContentSearch.Security;

namespace Sitecore.ContentSearch
{
    public abstract class DefaultDocumentMapper<TDocument> : IIndexDocumentPropertyMapper<TDocument>
    {
        protected ISearchIndex Index { get; private set; }

        public virtual void Initialize(ISearchIndex index)
        {
            Index = index;
        }

        public abstract TElement MapToType<TElement>(TDocument document, SelectMethod selectMethod, IEnumerable<IFieldQueryTranslator> virtualFieldProcessors, SearchSecurityOptions securityOptions);

        public abstract TElement MapToType<TElement>(TDocument document, SelectMethod selectMethod, IEnumerable<IFieldQueryTranslator> virtualFieldProcessors, IEnumerable<IExecutionContext> executionContexts, SearchSecurityOptions securityOptions);

        protected abstract IEnumerable<string> GetDocumentFieldNames(TDocument document);

        protected abstract DocumentTypeMapInfo GetTypeMap(Type type);

        protected DocumentTypeMapInfo GetTypeMap<TElement>() => GetTypeMap(typeof(TElement));

        protected abstract IDictionary<string, object> ReadDocumentFields(TDocument document, IEnumerable<string> fieldNames, IEnumerable<IFieldQueryTranslator> virtualFieldProcessors);

        protected abstract void ReadDocumentFields<TElement>(TDocument document, IEnumerable<string> fieldNames, DocumentTypeMapInfo documentTypeMapInfo, IEnumerable<IFieldQueryTranslator> virtualFieldProcessors, TElement result);
    }
}
