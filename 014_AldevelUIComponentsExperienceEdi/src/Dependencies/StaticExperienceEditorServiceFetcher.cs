using System;
using Aldevel.Framework.ServiceLocator;
using Aldevel.UI.Core.ServiceLocator;

namespace Aldevel.UI.Components.ExperienceEditor.Dependencies
{
  /// <summary>
  /// Class which provides a static way to fetch the Experience Editor services.
  /// </summary>
  public static class StaticExperienceEditorServiceFetcher
  {
    /// <summary>
    /// The default Lazy mode is thread safe, so the dependencies are registered only once per
    /// application domain, on the first request.
    /// </summary>
    private static readonly Lazy<IServiceFetcher> s_ServiceFetcher =
      new Lazy<IServiceFetcher>(GetServiceFetcherInstance);

    /// <summary>
    /// Gets the service fetcher.
    /// </summary>
    /// <returns>IServiceFetcher.</returns>
    public static IServiceFetcher GetServiceFetcher()
    {
      return s_ServiceFetcher.Value;
    }

    /// <summary>
    /// Gets the service.
    /// </summary>
    /// <typeparam name="T">Type of the service to fetch.</typeparam>
    /// <returns>An instance of the requested service</returns>
    public static T GetService<T>()
    {
      return GetServiceFetcher().GetService<T>();
    }

    /// <summary>
    /// Gets the service fetcher instance.
    /// </summary>
    /// <returns>IServiceFetcher.</returns>
    private static IServiceFetcher GetServiceFetcherInstance()
    {
      // Registration goes into the shared static registrer, so the services added here are also
      // visible to other users of that registrer.
      IServiceRegistrer serviceRegistrer = StaticServiceRegistrer.ServiceRegistrer;

      new AldevelUIExperienceEditorDependencies().RegisterDependencies(serviceRegistrer);

      // The registrer is returned as the fetcher, so services are resolved from the same container
      // they were registered in.
      return serviceRegistrer;
    }
  }
}
