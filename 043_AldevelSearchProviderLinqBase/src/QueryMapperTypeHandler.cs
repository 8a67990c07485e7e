/*
 * Builds query mappers from a positional argument array. CreateInstance first checks each argument
 * by index and type. It then asks the base class for the type named in an assembly-qualified
 * string. If that gives null, it constructs an AldevelQueryMapper directly from the same array.
 * The positions must match the order in which QueryMapperProvider.GetQueryMapper passes its
 * arguments.
 */
using System;

using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Databases;
using Aldevel.Framework.ObjectFactory.TypeHandlers;
using Aldevel.Framework.Templates;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.LinqBase.Helper;

using Sitecore.ContentSearch.Linq.Common;
using Sitecore.ContentSearch.Linq.Parsing;

namespace Aldevel.SearchProvider.LinqBase
{
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class QueryMapperTypeHandler : BaseCreateInstanceTypeHandler<IQueryMapper>
  {
    public QueryMapperTypeHandler()
      : this(new AldevelReflectionFactory())
    {
    }

    public QueryMapperTypeHandler(IAldevelReflectionFactory p_ReflectionFactory)
      : base(p_ReflectionFactory)
    {
    }

    public override IQueryMapper CreateInstance(ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, params object[] p_Arguments)
    {
      Aldevel.Framework.CNL.Precondition.NotNull(p_SitecoreFeaturesResolver, () => p_SitecoreFeaturesResolver);
      Aldevel.Framework.CNL.Precondition.NotNull(p_Arguments, () => p_Arguments);

      // Runs before any creation attempt, so a bad array fails with a named argument exception.
      this.ValidateQueryMapperConstructorArguments(p_Arguments);

      IQueryMapper queryMapper = this.CreateSpecificTypeInstance(@"Aldevel.SearchProvider.Linq.AldevelQueryMapper, Aldevel.SearchProvider.Linq", p_Arguments);

      // A null from CreateSpecificTypeInstance is not an error; the default mapper is built
      // instead.
      return queryMapper ?? this.CreateDefaultQueryMapper(p_Arguments);
    }

    /// <summary>
    /// The array needs at least eight elements, or the indexing throws IndexOutOfRangeException.
    /// Index 1, the field translator map, is skipped, so it alone may be null or of another type.
    /// </summary>
    private void ValidateQueryMapperConstructorArguments(params object[] p_Arguments)
    {
      this.ValidateArgument<FieldNameTranslator>(p_Arguments[0]);
      this.ValidateArgument<IIndexValueFormatter>(p_Arguments[2]);
      this.ValidateArgument<IQueryHelper>(p_Arguments[3]);
      this.ValidateArgument<AldevelQueryMapperOptions>(p_Arguments[4]);
      this.ValidateArgument<IFieldTypeResolver>(p_Arguments[5]);
      this.ValidateArgument<IDatabaseWrapper>(p_Arguments[6]);
      this.ValidateArgument<ITemplateManager>(p_Arguments[7]);
    }

    private void ValidateArgument<T>(object p_Argument)
    {
      // The null check comes first, so the type message below never calls GetType on null.
      if (p_Argument == null)
      {
        throw new ArgumentNullException(string.Format("The argument must not be null"));
      }

      if (!(p_Argument is T))
      {
        throw new ArgumentException(string.Format(@"An argument of type ""{0}"" was given when type ""{1}"" was expected.", p_Argument.GetType().FullName, typeof(T).FullName));
      }
    }

    /// <summary>
    /// The as casts succeed at every validated position. Index 1 becomes null if it holds anything
    /// other than a field translator map.
    /// </summary>
    private IQueryMapper CreateDefaultQueryMapper(params object[] p_Arguments)
    {
      return new AldevelQueryMapper(
        p_Arguments[0] as FieldNameTranslator, 
        p_Arguments[1] as IFieldQueryTranslatorMap<IFieldQueryTranslator>, 
        p_Arguments[2] as IIndexValueFormatter, 
        p_Arguments[3] as Helper.IQueryHelper, 
        p_Arguments[4] as AldevelQueryMapperOptions, 
        p_Arguments[5] as IFieldTypeResolver, 
        p_Arguments[6] as IDatabaseWrapper, 
        p_Arguments[7] as ITemplateManager);
    }
  }
}
