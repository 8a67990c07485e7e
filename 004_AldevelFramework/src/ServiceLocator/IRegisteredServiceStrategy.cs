/*
 * Wraps a registered service generator, returning the generator to use in its place.
 */
using System;

namespace Aldevel.Framework.ServiceLocator
{
  public interface IRegisteredServiceStrategy
  {
    Func<TInterface> GetGenerator<TInterface>(Func<TInterface> p_Generator);
  }
}
