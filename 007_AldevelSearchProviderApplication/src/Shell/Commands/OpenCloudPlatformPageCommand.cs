/*
 * Opens the cloud platform admin page. The URL is resolved at each call from the cloud platform
 * configuration object that the Sitecore factory builds from the
 * aldevel/cloudPlatformConfiguration path.
 */
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Applications.Utils;

namespace Aldevel.SearchProvider.Applications.Shell.Commands
{
  public class OpenCloudPlatformPageCommand : OpenPageCommand
  {
    #region private members

    private readonly ISitecoreFactory m_SitecoreFactory;

    private readonly CloudPlatformUrlResolver m_CloudPlatformUrlResolver;

    #endregion

    #region Constructors

    public OpenCloudPlatformPageCommand()
      : this(new SitecoreContextWrapper(), new SitecoreFactoryWrapper())
    {}

    public OpenCloudPlatformPageCommand(
      ISitecoreContext p_Context,
      ISitecoreFactory p_SitecoreFactory) : base(p_Context)
    {
      // The factory is required because GetPageUrl uses it without a check.
      Framework.CNL.Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);

      m_SitecoreFactory = p_SitecoreFactory;
      m_CloudPlatformUrlResolver = new CloudPlatformUrlResolver();
    }

    #endregion

    #region OpenPageCommand members

    protected override string GetPageUrl()
    {
      // The "as" cast yields null instead of throwing when the factory returns another type, and
      // that null is passed on to the resolver.
      var cloudPlatformConfiguration = m_SitecoreFactory.CreateObject("aldevel/cloudPlatformConfiguration") as CloudPlatformConfiguration;
      return m_CloudPlatformUrlResolver.GetAdminUiUrl(cloudPlatformConfiguration);
    }

    #endregion
  }
}
