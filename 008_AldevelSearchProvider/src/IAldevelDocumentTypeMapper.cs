/*
 * Declares how query results become typed objects. It gets a type map for a delegate argument type
 * and maps one QueryResult to TElement under a select method, virtual field processors and
 * security options. It can also read named fields into a dictionary or into a given result object,
 * and list a document's field names.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.SearchService;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Linq.Common;
using Sitecore.ContentSearch.Linq.Methods;
using Sitecore.ContentSearch.Security;

namespace Aldevel.SearchProvider
{
  public interface IAldevelDocumentTypeMapper
  {
    DocumentTypeMapInfo GetTypeMap(Type p_DelegateArgumentType);
    TElement MapToType<TElement>(QueryResult p_Document, SelectMethod p_SelectMethod, IEnumerable<IFieldQueryTranslator> p_VirtualFieldProcessors, SearchSecurityOptions p_SecurityOptions, DocumentTypeMapInfo p_TypeMapInfo);
    IDictionary<string, object> ReadDocumentFields(QueryResult p_Document, IEnumerable<string> p_FieldNames, IEnumerable<IFieldQueryTranslator> p_VirtualFieldProcessors);
    void ReadDocumentFields<TElement>(QueryResult p_Document, IEnumerable<string> p_FieldNames, DocumentTypeMapInfo p_DocumentTypeMapInfo, IEnumerable<IFieldQueryTranslator> p_VirtualFieldProcessors, TElement p_Result);
    IEnumerable<string> GetDocumentFieldNames(QueryResult p_Document);
  }
}
