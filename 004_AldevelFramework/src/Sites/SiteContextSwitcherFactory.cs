/*
 * Builds a Sitecore SiteContextSwitcher from the site's underlying SiteContext and returns it
 * wrapped. Disposing the wrapper disposes the switcher, which restores the previous site context.
 */
using Aldevel.Framework.CNL;
using Sitecore.Sites;

namespace Aldevel.Framework.Sites
{
  public class SiteContextSwitcherFactory : ISiteContextSwitcherFactory
  {
    public ISiteContextSwitcher CreateSiteContextSwitcher(ISiteContext p_SiteContext)
    {
      Precondition.NotNull(p_SiteContext, () => p_SiteContext);

      return new SiteContextSwitcherWrapper(GetSiteContextSwitcher(p_SiteContext));
    }

    private SiteContextSwitcher GetSiteContextSwitcher(ISiteContext p_SiteContext)
    {
      return new SiteContextSwitcher(p_SiteContext.SiteContext);
    }
  }
}
