/*
 * Returns the generator unchanged, so each service request calls it and gets a fresh instance.
 */
using System;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.ServiceLocator.RegisteredServiceStrategies
{
  public class CreateInstanceStrategy : IRegisteredServiceStrategy
  {
    public Func<TInterface> GetGenerator<TInterface>(Func<TInterface> p_Generator)
    {
      Precondition.NotNull(p_Generator, () => p_Generator);
      return p_Generator;
    }
  }
}
