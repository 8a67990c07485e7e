/*
 * Maps an interface type to a generator function and hands out instances on request. Registration
 * passes the generator through a strategy; by default that is a single shared instance.
 * Registering a type again replaces its entry, and requesting an unregistered type throws
 * ServiceNotRegisteredException.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.Framework.ServiceLocator.RegisteredServiceStrategies;

namespace Aldevel.Framework.ServiceLocator
{
  public class ServiceRegistrer : IServiceRegistrer, IServiceFetcher
  {
    private readonly IDictionary<Type, Func<object>> m_Services;

    public ServiceRegistrer()
    {
      m_Services = new ConcurrentDictionary<Type, Func<object>>();
    }

    public void Register<TInterface>(Func<TInterface> p_Generator) where TInterface : class
    {
      Precondition.NotNull(p_Generator, () => p_Generator);

      Register(p_Generator, new SingleInstanceStrategy());
    }

    public void Register<TInterface>(Func<TInterface> p_Generator, IRegisteredServiceStrategy p_Strategy) where TInterface : class
    {
      Precondition.NotNull(p_Generator, () => p_Generator);
      Precondition.NotNull(p_Strategy, () => p_Strategy);

      // The strategy's Func<TInterface> is stored as a Func<object> through delegate covariance.
      // This works because TInterface is constrained to class.
      m_Services[typeof(TInterface)] = p_Strategy.GetGenerator(p_Generator);
    }

    public TInterface GetService<TInterface>()
    {
      Func<object> generator;
      if(!m_Services.TryGetValue(typeof(TInterface), out generator))
      {
        throw new ServiceNotRegisteredException(typeof(TInterface));
      }

      return (TInterface)generator.Invoke();
    }
  }
}
