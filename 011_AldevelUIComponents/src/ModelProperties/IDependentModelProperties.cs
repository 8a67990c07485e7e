/*
 * Contract for model properties that set further values using services from a service fetcher.
 */
using Aldevel.Framework.ServiceLocator;

namespace Aldevel.UI.Components.ModelProperties
{
  public interface IDependentModelProperties
  {
    #region Methods

    void SetDependentProperties(IServiceFetcher p_ServiceFetcher);

    #endregion Methods
  }
}
