/*
 * Builds the expression parser by naming its concrete type in an assembly-qualified string and
 * passing the caller's arguments on to it.
 */
using System;

using Aldevel.Framework.Compatibility;
using Aldevel.Framework.ObjectFactory.TypeHandlers;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.LinqBase
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class ExpressionParserTypeHandler : BaseCreateInstanceTypeHandler<IExpressionParser>
  {
    public ExpressionParserTypeHandler()
      : this(new AldevelReflectionFactory())
    {
    }

    public ExpressionParserTypeHandler(IAldevelReflectionFactory p_ReflectionFactory)
      : base(p_ReflectionFactory)
    {
    }

    public override IExpressionParser CreateInstance(ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, params object[] p_Arguments)
    {
      // A null features resolver fails here, before anything is created. There is no fallback, so
      // whatever CreateSpecificTypeInstance returns, null included, goes back to the caller.
      Aldevel.Framework.CNL.Precondition.NotNull(p_SitecoreFeaturesResolver, () => p_SitecoreFeaturesResolver);

      return this.CreateSpecificTypeInstance(@"Aldevel.SearchProvider.Linq.AldevelExpressionParser, Aldevel.SearchProvider.Linq", p_Arguments);
    }
  }
}
