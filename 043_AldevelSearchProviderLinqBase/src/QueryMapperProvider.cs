/*
 * Supplies query mappers through one shared provider. The static constructor builds Current from
 * the shared object factory and a QueryMapperTypeHandler. GetQueryMapper checks its dependencies
 * and then passes all eight to the base class's CreateInstance in a fixed order.
 * QueryMapperTypeHandler indexes its arguments in that same order.
 */
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;
using Aldevel.Framework.ObjectFactory;
using Aldevel.Framework.ObjectFactory.TypeHandlers;
using Aldevel.Framework.Templates;
using Aldevel.Framework.Utils;

using Sitecore.ContentSearch.Linq.Common;
using Sitecore.ContentSearch.Linq.Parsing;

namespace Aldevel.SearchProvider.LinqBase
{
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class QueryMapperProvider : BaseInstanceProvider<IQueryMapper>, IQueryMapperProvider
  {
    public static IQueryMapperProvider Current { get; private set; }

    static QueryMapperProvider()
    {
      QueryMapperProvider.Current = new QueryMapperProvider(Aldevel.Framework.ObjectFactory.ObjectFactory.Current, new QueryMapperTypeHandler());
    }

    public QueryMapperProvider(IObjectFactory p_ObjectFactory, ICreateInstanceTypeHandler<IQueryMapper> p_TypeHandler)
      : base(p_ObjectFactory, p_TypeHandler)
    {
    }

    public IQueryMapper GetQueryMapper(FieldNameTranslator p_FieldNameTranslator, IFieldQueryTranslatorMap<IFieldQueryTranslator> p_FieldTranslators, IIndexValueFormatter p_ValueFormatter, Helper.IQueryHelper p_QueryHelper, AldevelQueryMapperOptions p_QueryMapperOptions, IFieldTypeResolver p_FieldTypeResolver, IDatabaseWrapper p_DatabaseWrapper, ITemplateManager p_TemplateManager)
    {
      // Seven of the eight dependencies must be non-null. The field translator map is not checked,
      // so it can reach the mapper as null.
      Aldevel.Framework.CNL.Precondition.NotNull(p_FieldNameTranslator, () => p_FieldNameTranslator);
      Aldevel.Framework.CNL.Precondition.NotNull(p_ValueFormatter, () => p_ValueFormatter);
      Aldevel.Framework.CNL.Precondition.NotNull(p_QueryHelper, () => p_QueryHelper);
      Aldevel.Framework.CNL.Precondition.NotNull(p_QueryMapperOptions, () => p_QueryMapperOptions);
      Aldevel.Framework.CNL.Precondition.NotNull(p_FieldTypeResolver, () => p_FieldTypeResolver);
      Aldevel.Framework.CNL.Precondition.NotNull(p_DatabaseWrapper, () => p_DatabaseWrapper);
      Aldevel.Framework.CNL.Precondition.NotNull(p_TemplateManager, () => p_TemplateManager);

      // The order matters: 0 translator, 1 field translators, 2 formatter, 3 helper, 4 options, 5
      // type resolver, 6 database wrapper, 7 template manager. These are the positions
      // QueryMapperTypeHandler validates and casts.
      return base.CreateInstance(
        p_FieldNameTranslator, 
        p_FieldTranslators, 
        p_ValueFormatter, 
        p_QueryHelper, p_QueryMapperOptions, 
        p_FieldTypeResolver, 
        p_DatabaseWrapper, 
        p_TemplateManager);
    }
  }
}
