/*
 * Creates an ISiteContextSwitcher for a given site context.
 */
namespace Aldevel.Framework.Sites
{
  public interface ISiteContextSwitcherFactory
  {
    ISiteContextSwitcher CreateSiteContextSwitcher(ISiteContext p_SiteContext);
  }
}
