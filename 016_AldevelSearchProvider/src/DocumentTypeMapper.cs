using System;
using System.Collections.Generic;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Conversion;
using Aldevel.Framework.Log;
using Aldevel.Framework.SearchService;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Linq.Common;
using Sitecore.ContentSearch.Linq.Methods;
using Sitecore.ContentSearch.Linq.Parsing;
using Sitecore.ContentSearch.Security;

namespace Aldevel.SearchProvider
{
    /// <summary>
    /// Sitecore document mapper for QueryResult documents. Every override forwards to an
    /// IAldevelDocumentTypeMapper, and MapToType goes through DocumentTypeMapperUtils so that
    /// UISearchResult gets its special handling.
    /// </summary>
    public class DocumentTypeMapper : DefaultDocumentMapper<QueryResult>
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IAldevelDocumentTypeMapper m_AldevelDocumentTypeMapper;
        private readonly DocumentTypeMapCache m_DocumentTypeMapCache;
        private readonly DocumentTypeMapperUtils m_DocumentTypeMapperUtils;

        /// <summary>
        /// Uses the built-in AldevelDocumentTypeMapper.
        /// </summary>
        public DocumentTypeMapper(ISearchIndex p_Index)
            : this(p_Index, null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="p_Index">The index.</param>
        /// <param name="p_AldevelDocumentTypeMapper">Optional DocumentTypeMapper for Aldevel specific resolution</param>
        public DocumentTypeMapper(ISearchIndex p_Index, IAldevelDocumentTypeMapper p_AldevelDocumentTypeMapper)
        {
            Precondition.NotNull(p_Index, () => p_Index);

            // The cache must be assigned before the factory below is used. Its lambda reads
            // m_DocumentTypeMapCache each time it runs, so every DocumentTypeMapInfo made by this
            // mapper shares this one cache.
            m_DocumentTypeMapCache = new DocumentTypeMapCache(p_Index);
            var l_DocumentTypeMapInfoFactory = new DocumentTypeMapInfoFactory(type => new DocumentTypeMapInfo(type, p_Index.FieldNameTranslator, (IIndexValueFormatter)p_Index.Configuration.IndexFieldStorageValueFormatter, m_DocumentTypeMapCache));
            // A caller-supplied mapper replaces the default one, yet the UISearchResult path in
            // DocumentTypeMapperUtils still builds its map through l_DocumentTypeMapInfoFactory.
            m_AldevelDocumentTypeMapper = p_AldevelDocumentTypeMapper ?? new AldevelDocumentTypeMapper(p_Index.FieldNameTranslator, l_DocumentTypeMapInfoFactory);
            m_DocumentTypeMapperUtils = new DocumentTypeMapperUtils(l_DocumentTypeMapInfoFactory, m_AldevelDocumentTypeMapper);

            // Runs last, so the delegating fields are already assigned if the base class calls
            // back into the overrides.
            Initialize(p_Index);
        }

        /// <summary>
        /// Gets the document field names.
        /// </summary>
        /// <param name="p_Document">The document.</param>
        /// <returns>
        /// The document field names.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">Thrown when a parameter is null.</exception>
        protected override IEnumerable<string> GetDocumentFieldNames(QueryResult p_Document)
        {
            Precondition.NotNull(p_Document, () => p_Document);

            return m_AldevelDocumentTypeMapper.GetDocumentFieldNames(p_Document);
        }

        protected override DocumentTypeMapInfo GetTypeMap(Type p_DelegateArgumentType)
        {
            Precondition.NotNull(p_DelegateArgumentType, () => p_DelegateArgumentType);

            return m_AldevelDocumentTypeMapper.GetTypeMap(p_DelegateArgumentType);
        }

        /// <summary>
        /// Maps to type.
        /// </summary>
        /// <typeparam name="TElement">The type of the element.</typeparam>
        /// <param name="p_Document">The document.</param>
        /// <param name="p_SelectMethod">The select method.</param>
        /// <param name="p_VirtualFieldProcessors">The virtual field processors.</param>
        /// <param name="p_SecurityOptions">The security options.</param>
        /// <returns>
        /// The converted object.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">Thrown when a parameter is null.</exception>
        public override TElement MapToType<TElement>(QueryResult p_Document, SelectMethod p_SelectMethod, IEnumerable<IFieldQueryTranslator> p_VirtualFieldProcessors, SearchSecurityOptions p_SecurityOptions)
        {
            // Forwards with a null execution-context list.
            return MapToType<TElement>(p_Document, p_SelectMethod, p_VirtualFieldProcessors, null, p_SecurityOptions);
        }

        public override TElement MapToType<TElement>(QueryResult p_Document, SelectMethod p_SelectMethod, IEnumerable<IFieldQueryTranslator> p_VirtualFieldProcessors, IEnumerable<IExecutionContext> p_ExecutionContexts, SearchSecurityOptions p_SecurityOptions)
        {
            s_Logger.TraceEntering("MapToType");

            Precondition.NotNull(p_Document, () => p_Document);
            Precondition.NotNull(p_SecurityOptions, () => p_SecurityOptions);

            // The type map for TElement is resolved here even when the UISearchResult path then
            // replaces it with its own map.
            var result = m_DocumentTypeMapperUtils.MapToType<TElement>(p_Document, p_SelectMethod, p_VirtualFieldProcessors, p_ExecutionContexts, p_SecurityOptions, GetTypeMap<TElement>());

            s_Logger.TraceExiting("MapToType");

            return result;
        }

        /// <summary>
        /// Reads the document fields.
        /// </summary>
        /// <param name="p_Document">The document.</param>
        /// <param name="p_FieldNames">The field names.</param>
        /// <param name="p_DocumentTypeMapInfo">The type map.</param>
        /// <param name="p_VirtualFieldProcessors">The virtual field processors.</param>
        /// <param name="p_Result">The result.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when a parameter is null.</exception>
        [Obsolete]
        protected override void ReadDocumentFields<TElement>(QueryResult p_Document, IEnumerable<string> p_FieldNames, DocumentTypeMapInfo p_DocumentTypeMapInfo, IEnumerable<IFieldQueryTranslator> p_VirtualFieldProcessors, TElement p_Result)
        {
            Precondition.NotNull(p_Document, () => p_Document);
            Precondition.NotNull(p_FieldNames, () => p_FieldNames);
            Precondition.NotNull(p_DocumentTypeMapInfo, () => p_DocumentTypeMapInfo);
            Precondition.NotNull(p_Result, () => p_Result);

            // p_VirtualFieldProcessors is not checked and may reach the mapper as null. The same
            // holds in the dictionary overload below.
            m_AldevelDocumentTypeMapper.ReadDocumentFields(p_Document, p_FieldNames, p_DocumentTypeMapInfo, p_VirtualFieldProcessors, p_Result);
        }

        /// <summary>
        /// Reads the document fields.
        /// </summary>
        /// <param name="p_Document">The document.</param>
        /// <param name="p_FieldNames">The field names.</param>
        /// <param name="p_VirtualFieldProcessors">The virtual field processors.</param>
        /// <returns>
        /// The document fields.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">Thrown when a parameter is null.</exception>
        protected override IDictionary<string, object> ReadDocumentFields(QueryResult p_Document, IEnumerable<string> p_FieldNames, IEnumerable<IFieldQueryTranslator> p_VirtualFieldProcessors)
        {
            Precondition.NotNull(p_Document, () => p_Document);
            Precondition.NotNull(p_FieldNames, () => p_FieldNames);

            return m_AldevelDocumentTypeMapper.ReadDocumentFields(p_Document, p_FieldNames, p_VirtualFieldProcessors);
        }
    }
}
