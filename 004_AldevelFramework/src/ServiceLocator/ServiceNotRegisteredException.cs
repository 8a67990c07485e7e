/*
 * Thrown when a service type is requested but was never registered; the message shows the type's
 * short Name.
 */
using System;
using Aldevel.Framework.Exceptions;

namespace Aldevel.Framework.ServiceLocator
{
  public class ServiceNotRegisteredException : AldevelSearchProviderException
  {
    public ServiceNotRegisteredException(Type p_Type)
      : base(String.Format("Service with type '{0}' is not registered in the dependencies.", p_Type.Name))
    {
    }
  }
}
