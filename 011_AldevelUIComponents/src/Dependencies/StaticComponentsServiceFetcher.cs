using System;
using Aldevel.Framework.ServiceLocator;
using Aldevel.UI.Core.ServiceLocator;

namespace Aldevel.UI.Components.Dependencies
{
  /// <summary>
  /// Static service fetcher for components.
  /// </summary>
  public static class StaticComponentsServiceFetcher
  {
    /// <summary>
    ///     Lazy instance of the service fetcher.
    /// </summary>
    private static readonly Lazy<IServiceFetcher> s_ServiceFetcher = new Lazy<IServiceFetcher>(GetServiceFetcherInstance);

    /// <summary>
    /// Returns the service fecher.
    /// </summary>
    /// <returns></returns>
    public static IServiceFetcher GetServiceFetcher()
    {
      // The first access runs the registration once; Lazy's default mode is thread-safe, so
      // concurrent first calls register only once.
      return s_ServiceFetcher.Value;
    }

    /// <summary>
    ///     Gets a service from the service fetcher.
    /// </summary>
    /// <typeparam name="T">A service.</typeparam>
    /// <returns></returns>
    public static T GetService<T>()
    {
      return GetServiceFetcher().GetService<T>();
    }

    /// <summary>
    ///     Initializes the service fecher with the services.
    /// </summary>
    /// <returns></returns>
    private static IServiceFetcher GetServiceFetcherInstance()
    {
      // The shared static registrer is returned as the fetcher, so services registered here are
      // visible to every user of that registrer.
      IServiceRegistrer serviceRegistrer = StaticServiceRegistrer.ServiceRegistrer;
      var dependencies = new AldevelUiComponentsDependencies();
      dependencies.RegisterDependencies(serviceRegistrer);
      return serviceRegistrer;
    }
  }
}
