/*
 * Provides one shared service fetcher, created lazily the first time it is requested. Creation
 * registers this assembly's dependencies into the static registrer and returns that registrer as
 * the fetcher.
 */
using System;
using Aldevel.Framework.ServiceLocator;
using Aldevel.UI.Core.ServiceLocator;

namespace Aldevel.UI.Controls.Dependencies
{
  public static class StaticControlsServiceFetcher
  {
    /// <summary>
    /// Lazy in its default thread-safe mode runs GetServiceFetcherInstance only once, even with
    /// concurrent first calls.
    /// </summary>
    private static readonly Lazy<IServiceFetcher> s_ServiceFetcher = new Lazy<IServiceFetcher>(GetServiceFetcherInstance);

    public static IServiceFetcher GetServiceFetcher()
    {
      return s_ServiceFetcher.Value;
    }

    public static T GetService<T>()
    {
      return GetServiceFetcher().GetService<T>();
    }

    private static IServiceFetcher GetServiceFetcherInstance()
    {
      IServiceRegistrer t_Registrer = StaticServiceRegistrer.ServiceRegistrer;
      new AldevelUiControlsDependencies().RegisterDependencies(t_Registrer);

      // The same static registrer object is returned as the fetcher, so it must implement both
      // interfaces.
      return t_Registrer;
    }
  }
}
