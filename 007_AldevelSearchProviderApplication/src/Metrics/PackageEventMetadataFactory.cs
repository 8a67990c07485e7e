/*
 * Builds usage-analytics metadata for package installed, upgraded and configured events from
 * values gathered through injected services. Install and upgrade share one metadata type, and the
 * upgrade variant adds product type, organization and edition from license details supplied by the
 * license manager singleton. The configured event reads stored organization and document options,
 * fetches license data through the cloud platform client, and derives the component and host app
 * labels from two caller flags. All three builders share the host-edition helper.
 */
using System.Web;
using Aldevel.CloudPlatformClientBase.Communication;
using Aldevel.Framework;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Applications.Admin;
using Aldevel.SearchProvider.Licensing;
using Aldevel.SearchProvider.Security;
using Aldevel.Service.Api.ConfigServiceBase.Configurators;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.DocumentOptions;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.Organization;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.SitecoreCredentials;
using Aldevel.UsageAnalyticsClient.ProductMetrics.Events;

namespace Aldevel.SearchProvider.Applications.Metrics
{
  internal class PackageEventMetadataFactory : IPackageEventMetadataFactory
  {

    private readonly IUrlUtilities m_UrlUtilities;
    private readonly IAldevelSettings m_AldevelSettings;
    /// <summary>
    /// Supplies the host and product versions for the install and upgrade events; the configured
    /// event takes them from m_About and m_AldevelForSitecoreVersionResolver instead.
    /// </summary>
    private readonly IVersionCompatibilityResolver m_Version;
    private readonly Aldevel.Framework.Compatibility.IAldevelForSitecoreVersionResolver m_AldevelForSitecoreVersionResolver;
    private readonly IAbout m_About;
    private readonly IConfiguratorFactory m_ConfiguratorFactory;
    private readonly ISecurityEntityUtilities m_SecurityEntityUtilities;
    private readonly ICloudPlatformClientFactory m_CloudPlatformClientFactory;

    #region Constants

    /// <summary>
    /// Labels written verbatim into event fields, except BODY_INDEXING_RICH, which is only compared
    /// against the stored body-indexing option.
    /// </summary>
    private const string PRODUCT_OWNED_SITECORE = "Sitecore";
    private const string COMPONENT_NAME_INITIAL_ACTIVATION = "Activation";
    private const string COMPONENT_NAME_ADDITIONAL_CONFIGURATION = "Configuration";
    private const string COMPONENT_NAME_API = "API";
    private const string HOST_EDITION_SITECORE_XDB = "Sitecore with xDB";
    private const string HOST_EDITION_SITECORE_XM = "Sitecore XM";
    private const string BODY_INDEXING_RICH = "Rich";
    private const string ALDEVEL_COMMAND_CENTER = "Aldevel Command Center";

    #endregion

    /// <summary>
    /// Wires each dependency to a default implementation and delegates to the injecting
    /// constructor.
    /// </summary>
    internal PackageEventMetadataFactory()
      : this(new UrlUtilities(), new AldevelSettings(new SettingsWrapper()), new VersionCompatibilityResolver(),
        new AldevelForSitecoreVersionResolver(), new AboutWrapper(), new ConfiguratorFactory(), new SecurityEntityUtilities(), new CloudPlatformClientFactory())
    {
    }

    internal PackageEventMetadataFactory(IUrlUtilities p_UrlUtilities, IAldevelSettings p_AldevelSettings, IVersionCompatibilityResolver p_Version,
      IAldevelForSitecoreVersionResolver p_AldevelForSitecoreVersionResolver, IAbout p_About, IConfiguratorFactory p_ConfiguratorFactory,
      ISecurityEntityUtilities p_SecurityEntityUtilities, ICloudPlatformClientFactory p_CloudPlatformClientFactory)
    {
      // Every dependency goes through a not-null precondition before any field is assigned.
      Aldevel.Framework.CNL.Precondition.NotNull(p_UrlUtilities, () => () => p_UrlUtilities);
      Aldevel.Framework.CNL.Precondition.NotNull(p_AldevelSettings, () => () => p_AldevelSettings);
      Aldevel.Framework.CNL.Precondition.NotNull(p_Version, () => () => p_Version);
      Aldevel.Framework.CNL.Precondition.NotNull(p_AldevelForSitecoreVersionResolver, () => () => p_AldevelForSitecoreVersionResolver);
      Aldevel.Framework.CNL.Precondition.NotNull(p_About, () => () => p_About);
      Aldevel.Framework.CNL.Precondition.NotNull(p_ConfiguratorFactory, () => () => p_ConfiguratorFactory);
      Aldevel.Framework.CNL.Precondition.NotNull(p_SecurityEntityUtilities, () => () => p_SecurityEntityUtilities);
      Aldevel.Framework.CNL.Precondition.NotNull(p_CloudPlatformClientFactory, () => () => p_CloudPlatformClientFactory);

      this.m_UrlUtilities = p_UrlUtilities;
      this.m_AldevelSettings = p_AldevelSettings;
      this.m_Version = p_Version;
      this.m_AldevelForSitecoreVersionResolver = p_AldevelForSitecoreVersionResolver;
      this.m_About = p_About;
      this.m_ConfiguratorFactory = p_ConfiguratorFactory;
      this.m_SecurityEntityUtilities = p_SecurityEntityUtilities;
      this.m_CloudPlatformClientFactory = p_CloudPlatformClientFactory;
    }

    #region Public

    /// <summary>
    /// Reads license details from the license manager singleton, then delegates to the overload
    /// that accepts them.
    /// </summary>
    public PackageInstalledEventMetadata CreatePackageUpgradedMetadata()
    {
      return this.CreatePackageUpgradedMetadata(LicenseManagerSingleton.LicenseManager.GetLicenseDetails());
    }

    public PackageInstalledEventMetadata CreatePackageInstalledMetadata()
    {
      // Leaves the license, organization and edition fields unset, unlike the upgrade variant;
      // HostUniqueId repeats the server URL used for HostName.
      return new PackageInstalledEventMetadata
      {
        HostName = m_UrlUtilities.GetServerUrl(),
        HostEdition = this.GetHostEdition(),
        HostUniqueId = m_UrlUtilities.GetServerUrl(),
        HostVersion = m_Version.SitecoreVersion.ToString(),
        ProductOwnedVersion = m_Version.AldevelForSitecoreVersion.ToString(),
        UserName = this.GetUserNameFromLoggedUser()
      };
    }

    #endregion

    #region Internal

    /// <summary>
    /// Fills the same host fields as the installed metadata, plus LicenseType, Organization and
    /// ProductOwnedEdition copied from p_License.
    /// </summary>
    internal PackageInstalledEventMetadata CreatePackageUpgradedMetadata(ILicenseDetails p_License)
    {
      return new PackageInstalledEventMetadata
      {
        HostName = m_UrlUtilities.GetServerUrl(),
        HostEdition = this.GetHostEdition(),
        HostUniqueId = m_UrlUtilities.GetServerUrl(),
        HostVersion = m_Version.SitecoreVersion.ToString(),
        UserName = this.GetUserNameFromLoggedUser(),
        LicenseType = p_License.ProductType,
        Organization = p_License.OrganizationId,
        ProductOwnedEdition = p_License.ProductEdition,
        ProductOwnedVersion = m_Version.AldevelForSitecoreVersion.ToString()
      };
    }

    public PackageConfiguredEventMetadata CreatePackageConfiguredEventMetadata(bool p_IsInitialActivation, bool p_IsFromCommandCenter)
    {
      // Each value comes from a fresh organization configurator and its own Read call; together
      // the three form the cloud platform connection settings.
      string organizationId = this.m_ConfiguratorFactory.CreateOrganization().Read().OrganizationId;
      string apiKey = this.m_ConfiguratorFactory.CreateOrganization().Read().ApiKey;
      string baseUri = this.m_ConfiguratorFactory.CreateOrganization().Read().PlatformEndpointUrl;

      CloudPlatformConfiguration cloudPlatformConfiguration = new CloudPlatformConfiguration
      {
        OrganizationId = organizationId,
        ApiKey = apiKey,
        CloudPlatformUri = baseUri
      };

      // Requests the license of the stored organization; its ProductType and ProductEdition become
      // LicenseType and ProductOwnedEdition below.
      var licenseInfo = this.m_CloudPlatformClientFactory.GetCloudPlatformClient(cloudPlatformConfiguration).GetLicense(organizationId);

      string serverUrl = m_UrlUtilities.GetServerUrl();
      // A null IndexPermissions counts as false.
      bool indexPermissions = this.m_ConfiguratorFactory.CreateDocumentOptions().Read().IndexPermissions ?? false;
      // Uses exact, case-sensitive string equality with BODY_INDEXING_RICH, so any other value,
      // including null, gives false.
      bool bodyIndexing = this.m_ConfiguratorFactory.CreateDocumentOptions().Read().BodyIndexing == BODY_INDEXING_RICH;

      // HostVersion comes from m_About and ProductOwnedVersion from the version resolver's string
      // form here, not from m_Version as in the install and upgrade builders.
      return new PackageConfiguredEventMetadata
      {
        Organization = organizationId,
        UserName = this.GetUserNameFromConfiguredUser(),
        HostName = serverUrl,
        HostUniqueId = serverUrl,
        LicenseType = licenseInfo.ProductType,
        ProductOwned = PRODUCT_OWNED_SITECORE,
        ProductOwnedVersion = this.m_AldevelForSitecoreVersionResolver.GetAldevelForSitecoreVersionAsString(),
        ProductOwnedEdition = licenseInfo.ProductEdition,
        ComponentName = this.GetComponentName(p_IsInitialActivation, p_IsFromCommandCenter),
        HostEdition = this.GetHostEdition(),
        HostVersion = this.m_About.GetVersionNumber(true),
        SitecoreHtmlProcessorActivated = bodyIndexing,
        SitecoreSecurityEnabled = indexPermissions,
        HostAppName = this.GetHostAppName(p_IsFromCommandCenter)
      };
    }

    /// <summary>
    /// Resolves the user stored in the configured credentials, not the logged-in user.
    /// </summary>
    private string GetUserNameFromConfiguredUser()
    {
      string sitecoreUserName = this.m_ConfiguratorFactory.CreateSitecoreCredentials().Read().Username;
      string userName = this.m_SecurityEntityUtilities.GetUserEmail(sitecoreUserName);

      // A null or empty email falls back to the stored user name.
      return string.IsNullOrEmpty(userName) ? sitecoreUserName : userName;
    }

    /// <summary>
    /// Prefers the logged-in user's email; a null or empty email falls back to the logged-in user
    /// name.
    /// </summary>
    private string GetUserNameFromLoggedUser()
    {
      string userName = m_SecurityEntityUtilities.GetLoggedUserEmail();

      return string.IsNullOrEmpty(userName) ? m_SecurityEntityUtilities.GetLoggedUserName() : userName;
    }

    /// <summary>
    /// From the command center, initial activation gives Activation and any later call gives
    /// Configuration; outside it the result is API whatever p_IsInitialActivation holds.
    /// </summary>
    private string GetComponentName(bool p_IsInitialActivation, bool p_IsFromCommandCenter)
    {
      return p_IsFromCommandCenter
           ? (p_IsInitialActivation ? COMPONENT_NAME_INITIAL_ACTIVATION : COMPONENT_NAME_ADDITIONAL_CONFIGURATION)
           : COMPONENT_NAME_API;
    }

    /// <summary>
    /// Chooses between the two edition labels from the XdbEnabled setting.
    /// </summary>
    private string GetHostEdition()
    {
      return m_AldevelSettings.XdbEnabled ? HOST_EDITION_SITECORE_XDB : HOST_EDITION_SITECORE_XM;
    }

    /// <summary>
    /// Non-command-center calls reuse the API component label, so their HostAppName and
    /// ComponentName are equal.
    /// </summary>
    private string GetHostAppName(bool p_IsFromCommandCenter)
    {
      return p_IsFromCommandCenter
           ? ALDEVEL_COMMAND_CENTER
           : COMPONENT_NAME_API;
    }

    #endregion
  }
}
