/*
 * Maps a search QueryResult document to the element type requested by a caller, with the actual
 * field mapping done by an IAldevelDocumentTypeMapper. A request for UISearchResult is served by a
 * SitecoreUISearchResultItem, using a type map this class builds itself, and its content value is
 * filled with an empty string when unmapped. Any other type is mapped with the type map the caller
 * passes in.
 */
using System.Collections.Generic;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Conversion;
using Aldevel.Framework.Log;
using Aldevel.Framework.SearchService;
using Aldevel.SearchProvider.LinqBase;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Linq.Common;
using Sitecore.ContentSearch.Linq.Methods;
using Sitecore.ContentSearch.Security;
using Sitecore.ContentSearch.SearchTypes;

namespace Aldevel.SearchProvider
{
    public class DocumentTypeMapperUtils
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Used only on the UISearchResult path, to build the type map for
        /// SitecoreUISearchResultItem.
        /// </summary>
        private readonly DocumentTypeMapInfoFactory m_DocumentTypeMapInfoFactory;
        private readonly IAldevelDocumentTypeMapper m_AldevelDocumentTypeMapper;

        /// <summary>
        /// Both collaborators are required and are kept for the lifetime of the instance.
        /// </summary>
        public DocumentTypeMapperUtils(DocumentTypeMapInfoFactory p_DocumentTypeMapInfoFactory, IAldevelDocumentTypeMapper p_AldevelDocumentTypeMapper)
        {
            Precondition.NotNull(p_DocumentTypeMapInfoFactory, () => p_DocumentTypeMapInfoFactory);
            Precondition.NotNull(p_AldevelDocumentTypeMapper, () => p_AldevelDocumentTypeMapper);

            m_DocumentTypeMapInfoFactory = p_DocumentTypeMapInfoFactory;
            m_AldevelDocumentTypeMapper = p_AldevelDocumentTypeMapper;
        }

        /// <summary>
        /// p_ElementTypeMapInfo is used only when TElement is not UISearchResult; on the
        /// UISearchResult path it is ignored in favour of a freshly built map.
        /// </summary>
        public TElement MapToType<TElement>(QueryResult p_Document, SelectMethod p_SelectMethod, IEnumerable<IFieldQueryTranslator> p_VirtualFieldProcessors, IEnumerable<IExecutionContext> p_ExecutionContexts, SearchSecurityOptions p_SecurityOptions, DocumentTypeMapInfo p_ElementTypeMapInfo)
        {
            s_Logger.TraceEntering("MapToType");

            Precondition.NotNull(p_Document, () => p_Document);
            Precondition.NotNull(p_SecurityOptions, () => p_SecurityOptions);

            TElement result;

            // Exact type comparison, so a subclass of UISearchResult takes the general branch
            // below.
            if (typeof(TElement) == typeof(UISearchResult))
            {
                // Force the creation of a SitecoreUISearchResultItem.
                DocumentTypeMapInfo documentTypeMapInfo = m_DocumentTypeMapInfoFactory.CreateInstance(typeof(SitecoreUISearchResultItem));
                // The cast goes through object because the compiler cannot convert directly to the
                // type parameter TElement.
                result = (TElement)(object)m_AldevelDocumentTypeMapper.MapToType<SitecoreUISearchResultItem>(p_Document, p_SelectMethod, p_VirtualFieldProcessors, p_SecurityOptions, documentTypeMapInfo);

                // This line is here to avoid a null reference in Sitecore's code when the content field isn't mapped.
                if (((object)result as SitecoreUISearchResultItem).Content == null)
                {
                    // The empty string is written both through the property and through the
                    // indexer under the name "content", so either way of reading the field finds a
                    // non-null value.
                    documentTypeMapInfo.SetProperty(result, "content", "content", string.Empty);
                    documentTypeMapInfo.SetIndexer(result, "content", "content", string.Empty);
                }
            }
            else
            {
                // General case: the caller's type map drives the mapping.
                result = m_AldevelDocumentTypeMapper.MapToType<TElement>(p_Document, p_SelectMethod, p_VirtualFieldProcessors, p_SecurityOptions, p_ElementTypeMapInfo);
            }

            s_Logger.TraceExiting("MapToType");

            return result;
        }
    }
}
