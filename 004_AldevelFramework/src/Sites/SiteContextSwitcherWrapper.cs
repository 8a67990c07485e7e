/*
 * Holds a Sitecore SiteContextSwitcher behind ISiteContextSwitcher so callers can put it in a
 * using block. Dispose just forwards to the switcher.
 */
using Aldevel.Framework.CNL;
using Sitecore.Sites;

namespace Aldevel.Framework.Sites
{
  public class SiteContextSwitcherWrapper : ISiteContextSwitcher
  {
    private readonly SiteContextSwitcher m_Switcher;

    public SiteContextSwitcherWrapper(SiteContextSwitcher p_SiteContextSwitcher)
    {
      Precondition.NotNull(p_SiteContextSwitcher, () => p_SiteContextSwitcher);
      m_Switcher = p_SiteContextSwitcher;
    }

    public void Dispose()
    {
      m_Switcher.Dispose();
    }
  }
}
