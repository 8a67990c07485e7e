/*
 * Extends service fetching with registering one generator per interface type, optionally through
 * an IRegisteredServiceStrategy; only reference types can be registered.
 */
using System;

namespace Aldevel.Framework.ServiceLocator
{
  public interface IServiceRegistrer : IServiceFetcher
  {
    void Register<TInterface>(Func<TInterface> p_Generator) where TInterface : class;
    void Register<TInterface>(Func<TInterface> p_Generator, IRegisteredServiceStrategy p_Strategy) where TInterface : class;
  }
}
