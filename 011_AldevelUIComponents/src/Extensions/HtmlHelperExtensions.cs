/*
 * Gives Razor views an Aldevel() entry point that builds a new AldevelMvcHelper on every call. The
 * HtmlHelper is wrapped, and the other services come from thread-static caches. Each cache is
 * filled from the component service fetcher the first time it is read on a thread.
 */
using System;
using System.Web.Mvc;
using Aldevel.UI.Core.Strings;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Utils;
using Aldevel.UI.Components.Dependencies;
using Aldevel.Framework.Http;
using Aldevel.UI.Core.Helpers;

namespace Aldevel.UI.Components.Extensions
{
  public static class HtmlHelperExtensions
  {
    /// <summary>
    /// ThreadStatic fields start out null on every thread, which is why they are filled lazily
    /// instead of by an initializer.
    /// </summary>
    [ThreadStatic]
    private static ISitecoreContext s_SitecoreContext;

    [ThreadStatic]
    private static ILocalizedStringFetcher s_LocalizedStringFetcher;

    [ThreadStatic]
    private static ISitecoreFeaturesResolver s_SitecoreFeaturesResolver;

    [ThreadStatic]
    private static ISitecoreRegistry s_SitecoreRegistry;

    [ThreadStatic]
    private static IHttpContext s_HttpContext;

    public static AldevelMvcHelper Aldevel(this HtmlHelper p_HtmlHelper)
    {
      Precondition.NotNull(p_HtmlHelper, () => p_HtmlHelper);

      return new AldevelMvcHelper(
        new HtmlHelperWrapper(p_HtmlHelper),
        GetSitecoreContext(),
        GetLocalizedStringFetcher(),
        GetSitecoreFeaturesResolver(),
        GetSitecoreRegistry(),
        GetHttpContext()
        );
    }

    private static ISitecoreContext GetSitecoreContext()
    {
      // Once the field is set, later calls on the same thread reuse that instance; if the fetcher
      // returns null, the lookup simply runs again on the next call.
      return s_SitecoreContext ?? (s_SitecoreContext = StaticComponentsServiceFetcher.GetService<ISitecoreContext>());
    }

    private static ILocalizedStringFetcher GetLocalizedStringFetcher()
    {
      return s_LocalizedStringFetcher ?? (s_LocalizedStringFetcher = StaticComponentsServiceFetcher.GetService<ILocalizedStringFetcher>());
    }

    private static ISitecoreFeaturesResolver GetSitecoreFeaturesResolver()
    {
      return s_SitecoreFeaturesResolver ?? (s_SitecoreFeaturesResolver = StaticComponentsServiceFetcher.GetService<ISitecoreFeaturesResolver>());
    }

    private static ISitecoreRegistry GetSitecoreRegistry()
    {
      return s_SitecoreRegistry ?? (s_SitecoreRegistry = StaticComponentsServiceFetcher.GetService<ISitecoreRegistry>());
    }

    private static IHttpContext GetHttpContext()
    {
      // The context object cached here is reused for every later call on this thread, not fetched
      // again for each request.
      return s_HttpContext ?? (s_HttpContext = StaticComponentsServiceFetcher.GetService<IHttpContext>());
    }
  }
}
