/*
 * Fetches the organization's full license from the cloud platform and turns it into a License
 * object, or returns null when cloud fetching is off or fails without being forced. GetLicense
 * decides whether to call the cloud. GetCloudLicense builds the platform client on first use and
 * reuses it later. ToAldevelForSitecoreLicense then flattens the cloud answer into one key/value
 * bag. Only a forced retrieval turns a missing license into an exception; otherwise a fetch
 * failure is logged at Info level and yields null.
 */
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.CloudPlatformClientBase.Communication;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Licensing.Cloud;
using System;
using System.Reflection;

namespace Aldevel.SearchProvider.Licensing
{
  internal sealed class CloudLicenseRetriever : ILicenseRetriever
  {
    #region Fields

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly CloudPlatformConfiguration m_CloudPlatformConfiguration;
    private readonly IAldevelSettings             m_AldevelSettings;

    /// <summary>
    /// Left null until the first cloud fetch and kept for the life of this retriever.
    /// </summary>
    private ICloudPlatformClient m_CloudPlatformClient;

    private readonly ICloudPlatformClientFactory m_CloudPlatformClientFactory;

    #endregion

    #region Constructors

    /// <summary>
    /// The one-argument form wires in a default client factory and settings backed by a
    /// SettingsWrapper.
    /// </summary>
    public CloudLicenseRetriever( CloudPlatformConfiguration p_CloudPlatformConfiguration )
      : this( p_CloudPlatformConfiguration, new CloudPlatformClientFactory(), new AldevelSettings( new SettingsWrapper() ) )
    {
    }

    public CloudLicenseRetriever( CloudPlatformConfiguration p_CloudPlatformConfiguration, ICloudPlatformClientFactory p_CloudPlatformClientFactory, IAldevelSettings p_AldevelSettings )
    {
      // The configuration is not checked here, so a null one is accepted until GetLicense is first
      // called.
      Precondition.NotNull( p_CloudPlatformClientFactory, () => () => p_CloudPlatformClientFactory );
      Precondition.NotNull( p_AldevelSettings, () => () => p_AldevelSettings );

      m_CloudPlatformConfiguration = p_CloudPlatformConfiguration;
      m_CloudPlatformClientFactory = p_CloudPlatformClientFactory;
      m_AldevelSettings = p_AldevelSettings;
    }

    #endregion

    #region Public Methods

    public License GetLicense( bool p_ForceRetrieve )
    {
      s_Logger.TraceEntering( "GetLicense" );
      Precondition.NotNull( m_CloudPlatformConfiguration, () => () => m_CloudPlatformConfiguration );

      License license = null;

      // The cloud is contacted when the setting allows it or the caller forces it. With both
      // false, no call is made and null is returned.
      if ( m_AldevelSettings.FetchLicenseFromCloud || p_ForceRetrieve )
      {
        license = GetCloudLicense();
        if ( license == null )
        {
          // A forced retrieval must produce a license. An unforced one may return null and leave
          // the decision to the caller.
          if ( p_ForceRetrieve )
          {
            throw new Exceptions.LicenseNotFoundException( "Could not retrieve license from Aldevel Cloud." );
          }
        }
      }

      s_Logger.TraceExiting( "GetLicense" );
      return license;
    }

    #endregion

    #region Private Methods

    private License GetCloudLicense()
    {
      License license = null;
      EnsureCloudPlatformClient();

      try
      {
        // Every exception from creating the result is caught below, including one from
        // ToAldevelForSitecoreLicense, so callers only see null here.
        LicenseInfo cloudLicense = m_CloudPlatformClient.GetFullLicense( m_CloudPlatformConfiguration.OrganizationId );
        license = ToAldevelForSitecoreLicense( cloudLicense );
      }
      catch ( Exception e )
      {
        s_Logger.Info( "Could not retrieve license from Aldevel cloud.", e );
      }

      return license;
    }

    /// <summary>
    /// Copies the entries of the Properties collection first, then every top-level entry of the
    /// LicenseInfo. After that it drops any entry named "properties", so the nested bag itself is
    /// not kept in the result.
    /// </summary>
    public License ToAldevelForSitecoreLicense(LicenseInfo p_LicenseInfo)
    {
      Precondition.NotNull( p_LicenseInfo, () => () => p_LicenseInfo );

      var license = new License();

      foreach ( var kp in p_LicenseInfo.Properties )
      {
        license.Add( kp.Key, kp.Value );
      }

      foreach ( var licenseInfo in p_LicenseInfo )
      {
        license.Add( licenseInfo.Key, licenseInfo.Value );
      }

      license.Remove( "properties" );
      return license;
    }

    /// <summary>
    /// Lazy creation: the factory is asked for a client only once per retriever, using the
    /// configuration given at construction.
    /// </summary>
    private void EnsureCloudPlatformClient()
    {
      if ( m_CloudPlatformClient == null )
      {
        m_CloudPlatformClient = m_CloudPlatformClientFactory.GetCloudPlatformClient( m_CloudPlatformConfiguration );
      }
    }

    #endregion
  }
}
