using System;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Templates;
using Aldevel.SearchProvider.LinqBase.Helper;
using Sitecore.ContentSearch.Linq.Common;
using Sitecore.ContentSearch.Linq.Parsing;

namespace Aldevel.SearchProvider.LinqBase
{
  /// <summary>
  /// Query mapper provider interface, used to allow specific parsing for
  /// methods without forcing it all the way into the query mapper.
  /// </summary>
  /// <remarks>
  /// This interface will be removed in version 5 of Aldevel for Sitecore.
  /// </remarks>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IQueryMapperProvider
  {
    /// <summary>
    /// Gets the query mapper.
    /// </summary>
    /// <param name="p_FieldNameTranslator">The field name translator.</param>
    /// <param name="p_FieldTranslators">The field query translators.</param>
    /// <param name="p_ValueFormatter">The index value formatter.</param>
    /// <param name="p_QueryHelper">The query helper.</param>
    /// <param name="p_QueryMapperOptions">The options.</param>
    /// <param name="p_FieldTypeResolver">The field type resolver.</param>
    /// <param name="p_DatabaseWrapper">The database wrapper to avoid using the Sitecore.Factory</param>
    IQueryMapper GetQueryMapper( FieldNameTranslator p_FieldNameTranslator,
      IFieldQueryTranslatorMap<IFieldQueryTranslator> p_FieldTranslators,
      IIndexValueFormatter p_ValueFormatter,
      IQueryHelper p_QueryHelper, 
      AldevelQueryMapperOptions p_QueryMapperOptions,
      IFieldTypeResolver p_FieldTypeResolver,
      IDatabaseWrapper p_DatabaseWrapper,
      ITemplateManager p_TemplateManager);
  }
}
