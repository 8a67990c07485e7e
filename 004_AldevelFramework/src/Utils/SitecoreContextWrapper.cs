/*
 * Reads the current Sitecore request context for ISitecoreContext: items, site, user, database and
 * client page come back in framework wrappers, while page mode and job queries go to an IPageMode
 * and an IJobManager. The public constructor takes these two from their providers, and the
 * internal one accepts them directly.
 */
#region using

using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Jobs;
using Aldevel.Framework.Security;
using Aldevel.Framework.Sites;
using Sitecore.Security.Accounts;
using Sitecore.Web.UI;


#endregion

namespace Aldevel.Framework.Utils
{
  public class SitecoreContextWrapper : ISitecoreContext
  {
    private readonly IPageMode m_PageMode;
    private readonly IJobManager m_JobManager;

    public SitecoreContextWrapper() : this(PageModeProvider.GetInstance(), JobManagerProvider.GetInstance())
    {
    }

    /// <summary>
    /// Lets code inside the assembly supply its own page mode and job manager instead of the
    /// provider instances.
    /// </summary>
    internal SitecoreContextWrapper(IPageMode p_PageMode, IJobManager p_JobManager)
    {
      Precondition.NotNull(p_PageMode, () => p_PageMode);
      Precondition.NotNull(p_JobManager, () => p_JobManager);
      
      m_PageMode = p_PageMode;
      m_JobManager = p_JobManager;
    }

    public IClientPage ClientPage
    {
      get
      {
        // A new wrapper is built on every get, without checking Context.ClientPage for null.
        return new ClientPageWrapper(Sitecore.Context.ClientPage);
      }
    }

    public string GetCurrentCultureName()
    {
      // Context.Culture is used without a null check here and in GetTwoLetterISOCultureName.
      return Sitecore.Context.Culture.Name;
    }

    public ISiteContext GetCurrentSite()
    {
      return Sitecore.Context.Site != null
               ? new SiteContextWrapper(Sitecore.Context.Site)
               : null;
    }

    public IItem GetItem()
    {
      return Sitecore.Context.Item != null
               ? new Items.ItemWrapper(Sitecore.Context.Item)
               : null;
    }

    public string GetTwoLetterISOCultureName()
    {
      return Sitecore.Context.Culture.TwoLetterISOLanguageName;
    }

    public string GetLanguageName()
    {
      return Sitecore.Context.Language.Name;
    }

    public IDatabaseWrapper GetCurrentDatabase()
    {
      IDatabaseWrapper databaseWrapper = null;

      // ContentDatabase wins over Database, so when both are set the content database is wrapped;
      // with neither set the method returns null.
      var db = Sitecore.Context.ContentDatabase ?? Sitecore.Context.Database;

      if (db != null)
      {
        databaseWrapper = new DatabaseWrapper(db);
      }

      return databaseWrapper;
    }

    public string GetCurrentDatabaseName()
    {
      // When neither database is set, string.Format turns null into "", so the result is an empty
      // string rather than null.
      return string.Format("{0}", Sitecore.Context.ContentDatabase ?? Sitecore.Context.Database);
    }

    public string GetCurrentDeviceName()
    {
      return Sitecore.Context.GetDeviceName();
    }

    public IJob GetCurrentJob()
    {
      return m_JobManager.GetCurrentJob();
    }

    public IUser GetCurrentUser()
    {
      // The cast makes the comparison use User's equality operator rather than comparing to an
      // untyped null.
      return Sitecore.Context.User != (User)null
               ? new UserWrapper(Sitecore.Context.User)
               : null;
    }

    public string GetCurrentUserName()
    {
      // This method and the two that follow read Context.User directly, unlike GetCurrentUser,
      // which returns null when there is no user.
      return Sitecore.Context.User.Name;
    }

    public bool IsCurrentUserAdministrator()
    {
      return Sitecore.Context.User.IsAdministrator;
    }

    public bool IsCurrentUserAuthenticated()
    {
      return Sitecore.Context.User.IsAuthenticated;
    }

    public bool IsEditingInPageEditor()
    {
      return m_PageMode.IsPageEditor();
    }

    public bool IsPreviewingInPageEditor()
    {
      return m_PageMode.IsPreview();
    }

    public bool IsPreviewingInPageEditorWithSimulatedDevice()
    {
      return m_PageMode.IsSimulatedDevicePreviewing();
    }
  }
}
