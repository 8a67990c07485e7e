/*
 * Supplies select method resolvers through one shared instance, Current, which the static
 * constructor builds from the shared object factory and a SelectMethodResolverTypeHandler.
 * GetSelectMethodResolver asks the base class for an instance and passes no creation arguments.
 */
using System;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.ObjectFactory;
using Aldevel.Framework.ObjectFactory.TypeHandlers;
using Aldevel.Framework.Utils;

using Sitecore.ContentSearch.Linq.Methods;

namespace Aldevel.SearchProvider.LinqBase
{
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class SelectMethodResolverProvider : BaseInstanceProvider<ISelectMethodResolver>
  {
    /// <summary>
    /// Set once by the static constructor; the private setter keeps callers from replacing it.
    /// </summary>
    public static SelectMethodResolverProvider Current { get; private set; }

    static SelectMethodResolverProvider()
    {
      SelectMethodResolverProvider.Current = new SelectMethodResolverProvider(Aldevel.Framework.ObjectFactory.ObjectFactory.Current, new SelectMethodResolverTypeHandler());
    }

    public SelectMethodResolverProvider(IObjectFactory p_ObjectFactory, ICreateInstanceTypeHandler<ISelectMethodResolver> p_TypeHandler)
      : base(p_ObjectFactory, p_TypeHandler)
    {
    }

    public ISelectMethodResolver GetSelectMethodResolver()
    {
      return base.CreateInstance();
    }
  }
}
