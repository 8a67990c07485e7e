/*
 * Builds the select method resolver from its assembly-qualified type name and passes any arguments
 * straight through. It checks neither the features resolver nor the arguments and has no fallback,
 * so a null from CreateSpecificTypeInstance reaches the caller.
 */
using System;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.ObjectFactory.TypeHandlers;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.LinqBase
{
  [System.Obsolete("This method will be removed in version 5 of Aldevel for Sitecore.")]
  public class SelectMethodResolverTypeHandler : BaseCreateInstanceTypeHandler<ISelectMethodResolver>
  {
    public SelectMethodResolverTypeHandler()
      : this(new AldevelReflectionFactory())
    {
    }

    public SelectMethodResolverTypeHandler(IAldevelReflectionFactory p_ReflectionFactory)
      : base(p_ReflectionFactory)
    {
    }

    public override ISelectMethodResolver CreateInstance(ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, params object[] p_Arguments)
    {
      return this.CreateSpecificTypeInstance(@"Aldevel.SearchProvider.Linq.SelectMethodResolver, Aldevel.SearchProvider.Linq", p_Arguments);
    }
  }
}
