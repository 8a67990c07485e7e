/*
 * Creates the service registrer used to register and fetch services.
 */
namespace Aldevel.Framework.ServiceLocator
{
  public interface IServiceRegistrerFactory
  {
    IServiceRegistrer CreateServiceRegistrer();
  }
}
