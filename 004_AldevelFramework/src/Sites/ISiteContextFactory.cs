/*
 * Gets a site context by name, or lists site information entries.
 */
using System.Collections.Generic;

namespace Aldevel.Framework.Sites
{
  public interface ISiteContextFactory
  {
    ISiteContext GetSiteContext(string p_SiteName);

    IEnumerable<ISiteInfo> GetSites();
  }
}
