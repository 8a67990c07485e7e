/*
 * Captures the current site's main and content databases once at construction and decides whether
 * the content database needs its own check.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Sites;

namespace Aldevel.SearchProvider.Applications.Admin
{
  public class CurrentSiteDatabasesWrapper : ICurrentSiteDatabasesWrapper
  {
    private readonly ISiteContext m_SiteContextContext;

    public IDatabaseWrapper Database { get; private set; }

    public IDatabaseWrapper ContentDatabase { get; private set; }

    public bool ValidateContentDatabase { get; private set; }

    public CurrentSiteDatabasesWrapper(ISiteContext p_CurrentSiteContext)
    {
      Precondition.NotNull(p_CurrentSiteContext, () => p_CurrentSiteContext);
      
      this.m_SiteContextContext = p_CurrentSiteContext;

      this.Database = this.m_SiteContextContext.Database;
      this.ContentDatabase = this.m_SiteContextContext.ContentDatabase;
      // True only when a content database exists and is not the main one by name; for example, two
      // databases with the same name give false, which avoids a duplicate lookup.
      this.ValidateContentDatabase = this.ContentDatabase != null &&
                                     (this.Database == null || this.ContentDatabase.Name != Database.Name);
    }
  }
}
