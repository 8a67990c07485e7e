namespace Aldevel.SearchProvider.Applications
{
  using System.Web;
  using System.Web.UI;
  using Aldevel.Framework.CNL;
  using Aldevel.Framework.Security;
  using Aldevel.Framework.Utils;
  using Sitecore.Sites;
  using Aldevel.AbstractLayer.Security;

  /// <summary>
  /// A class inheriting from the System.Web.UI.Page class which check for user access and
  /// prevent unauthorized users from accessing the page.
  /// </summary>
  public class AldevelAdminPage : Page
  {
    private readonly ISitecoreContext m_SitecoreContext;

    public AldevelAdminPage()
    {
      m_SitecoreContext = new SitecoreContextWrapper();
    }

    public AldevelAdminPage(ISitecoreContext p_SitecoreContext)
    {
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
      m_SitecoreContext = p_SitecoreContext;
    }

    private bool IsDeveloper
    {
      get
      {
        IUser user = m_SitecoreContext.GetCurrentUser();
        // Allow access to the page to users which are not admins, but have at least the developer role for administration.
        return user.IsInRole("sitecore\\developer") || user.IsInRole("sitecore\\sitecore client developing");
      }
    }

    protected bool IsAllowed(bool p_IsDeveloperAllowed)
    {
      IUser user = m_SitecoreContext.GetCurrentUser();
      // Allow either people in a special admin role or sitecore admins.
      return m_SitecoreContext.IsCurrentUserAdministrator()
        || SecurityUtilities.IsUserInAldevelAdminRole(user)
        || (p_IsDeveloperAllowed && IsDeveloper);
    }

    protected void CheckSecurity()
    {
      CheckSecurity(false);
    }

    protected void CheckSecurity(bool p_IsDeveloperAllowed)
    {
      if (IsAllowed(p_IsDeveloperAllowed))
      {
        return;
      }

      SiteContext context = m_SitecoreContext.GetCurrentSite().SiteContext;
      if (context == null)
      {
        return;
      }

      string loginPage = string.IsNullOrEmpty(context.LoginPage) ? "http://" + Request.Url.Host + "/sitecore/login" : context.LoginPage;
      Response.Redirect(string.Format("{0}?returnUrl={1}", loginPage, HttpUtility.UrlEncode(Request.Url.PathAndQuery)));
    }
  }
}
