/*
 * Wraps the generator in a thread-safe Lazy, so it runs on the first request only and every later
 * request gets that same instance.
 */
using System;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.ServiceLocator.RegisteredServiceStrategies
{
  public class SingleInstanceStrategy : IRegisteredServiceStrategy
  {
    public Func<TInterface> GetGenerator<TInterface>(Func<TInterface> p_Generator)
    {
      Precondition.NotNull(p_Generator, () => p_Generator);

      Lazy<TInterface> instance = new Lazy<TInterface>(p_Generator);
      return () =>
      {
        return instance.Value;
      };
    }
  }
}
