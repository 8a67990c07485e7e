/*
 * Caches the license behind one lock and hands it to callers. It first retrieves the license
 * through an ILicenseRetriever, with repeat-failure handling through a critical-exception handler.
 * Each successful retrieval is written out with an ILicenseFileCreator. EnsureValidLicense loads
 * it lazily; UpdateLicense and ForceUpdateLicense reload it. Readers get a serialized-and-rebuilt
 * License rather than the cached instance. Feature queries report false whenever loading the
 * license throws.
 */
using System;
using System.Reflection;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Licensing.Cloud;
using Aldevel.SearchProvider.Licensing.Exceptions;

namespace Aldevel.SearchProvider.Licensing
{
  internal sealed class LicenseManager : ILicenseManager
  {
    #region Constants

    private const string UNABLE_TO_RETRIEVE_LICENSE_ERROR_CODE = "UNABLE_TO_RETRIEVE_LICENSE";
    private const string UNABLE_TO_RETRIEVE_LICENSE_ERROR_MESSAGE = "Could not retrieve Aldevel for Sitecore license.";

    #endregion

    #region Static Fields

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    #endregion

    #region Fields
    
    private readonly ILicenseRetriever m_LicenseRetriever;
    private readonly ILicenseFileCreator m_LicenseFileCreator;
    private readonly object m_LicenseLock = new object();
    private readonly ISerializer m_JsonSerializer;
    private readonly ICriticalExceptionHandler m_CriticalExceptionHandler;
    /// <summary>
    /// Written only by RetrieveLicense, always under m_LicenseLock; EnsureValidLicense also reads
    /// it outside the lock before locking.
    /// </summary>
    private License m_License;

    #endregion

    #region Properties

    public bool IsSecurityProviderCreationAllowed
    {
      get
      {
        try
        {
          // Any failure to load the license makes this return true, unlike the feature checks,
          // which return false on failure.
          return GetLicenseDetails().IsSecurityProviderCreationAllowed;
        }
        catch
        {
          //If the code cannot determine this property, it should fail outward.
          return true;
        }
      }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Production wiring: a LicenseRetriever for the given configuration, a file creator, a JSON
    /// serializer and the shared critical-exception handler instance.
    /// </summary>
    public LicenseManager(CloudPlatformConfiguration p_CloudPlatformConfiguration)
      : this(new LicenseRetriever(p_CloudPlatformConfiguration), new LicenseFileCreator(), new JsonSerializer(), CriticalExceptionHandler.Instance)
    {
    }

    public LicenseManager(ILicenseRetriever p_LicenseRetriever, ILicenseFileCreator p_LicenseFileCreator)
      : this(p_LicenseRetriever, p_LicenseFileCreator, new JsonSerializer(), CriticalExceptionHandler.Instance)
    {
    }

    internal LicenseManager(ILicenseRetriever p_LicenseRetriever, ILicenseFileCreator p_LicenseFileCreator, ISerializer p_JsonSerializer, ICriticalExceptionHandler p_CriticalExceptionHandler)
    {
      Precondition.NotNull( p_LicenseRetriever, () => () => p_LicenseRetriever );
      Precondition.NotNull( p_LicenseFileCreator, () => () => p_LicenseFileCreator );
      Precondition.NotNull( p_JsonSerializer, () => () => p_JsonSerializer );
      Precondition.NotNull( p_CriticalExceptionHandler, () => () => p_CriticalExceptionHandler );

      m_LicenseRetriever = p_LicenseRetriever;
      m_LicenseFileCreator = p_LicenseFileCreator;
      m_JsonSerializer = p_JsonSerializer;
      m_CriticalExceptionHandler = p_CriticalExceptionHandler;
      // Registers the user-facing message under the error code that RetrieveLicense later passes
      // to ValidateDelay and HandleException.
      m_CriticalExceptionHandler.RegisterErrorMessage( UNABLE_TO_RETRIEVE_LICENSE_ERROR_CODE, UNABLE_TO_RETRIEVE_LICENSE_ERROR_MESSAGE );
    }

    #endregion

    #region Public Methods

    public License GetLicenseInformation()
    {
      s_Logger.TraceEntering( "GetLicenseInformation" );

      EnsureValidLicense();

      License licenseCopy;
      lock( m_LicenseLock )
      {
        // Serializing and rebuilding the license under the lock means callers never hold the
        // cached m_License itself.
        var content = m_JsonSerializer.SerializeToString( m_License );
        licenseCopy = m_JsonSerializer.DeserializeObjectFromString<License>( content );
      }

      s_Logger.TraceExiting( "GetLicenseInformation" );
      return licenseCopy;
    }

    public ILicenseDetails GetLicenseDetails()
    {
      return GetLicenseInformation();
    }

    public bool IsFeatureEnabled(LicenseFeature p_LicenseFeature)
    {
      lock (m_LicenseLock)
      {
        // IsLicenseValid may take m_LicenseLock again through EnsureValidLicense; C# locks are
        // re-entrant on the same thread, so this does not deadlock.
        return IsLicenseValid() && m_License.IsFeatureEnabled(p_LicenseFeature);
      }
    }

    public bool IsFeatureConfigured(LicenseFeature p_LicenseFeature)
    {
      lock (m_LicenseLock)
      {
        return IsLicenseValid() && m_License.IsFeatureConfigured( p_LicenseFeature );
      }
    }

    public void EnsureValidLicense()
    {
      s_Logger.TraceEntering( "EnsureValidLicense" );

      // Double-checked: the unlocked test skips locking once a license is cached, and the second
      // test stops a thread that waited on the lock from fetching again.
      if ( m_License == null )
      {
        lock( m_LicenseLock )
        {
          if ( m_License == null )
          {
            RetrieveLicense( false );
          }
        }
      }

      s_Logger.TraceExiting( "EnsureValidLicense" );
    }

    public void UpdateLicense()
    {
      s_Logger.TraceEntering( "UpdateLicense" );

      lock( m_LicenseLock )
      {
        // Unforced reload: the retriever may return null here without failing, and that null
        // replaces the cached license.
        RetrieveLicense( false );
      }

      s_Logger.TraceExiting( "UpdateLicense" );
    }

    public void ForceUpdateLicense()
    {
      s_Logger.TraceEntering( "ForceUpdateLicense" );

      lock( m_LicenseLock )
      {
        // Forced reload: the retriever is asked to fetch regardless of settings and may throw
        // LicenseNotFoundException.
        RetrieveLicense( true );
      }

      s_Logger.TraceExiting( "ForceUpdateLicense" );
    }

    /// <summary>
    /// Turns any exception from loading the license into false and logs it at Error level, so
    /// callers can test validity without a try/catch.
    /// </summary>
    public bool IsLicenseValid()
    {
      s_Logger.TraceEntering( "IsLicenseValid" );

      bool isLicenseValid = false;

      try
      {
        EnsureValidLicense();
        isLicenseValid = true;
      }
      catch ( Exception e )
      {
        s_Logger.Error("Exception occurred while trying to validate license in the content editor. Features will be disabled.", e );
      }

      s_Logger.TraceExiting( "IsLicenseValid" );
      return isLicenseValid;
    }

    #endregion

    #region Private Methods

    private void RetrieveLicense( bool p_ForceUpdate )
    {
      try
      {
        // Checked with the handler before every fetch attempt, using the same error code under
        // which failures are reported below.
        m_CriticalExceptionHandler.ValidateDelay( UNABLE_TO_RETRIEVE_LICENSE_ERROR_CODE );
        m_License = m_LicenseRetriever.GetLicense( p_ForceUpdate );
      }
      catch( LicenseNotFoundException ex )
      {
        m_CriticalExceptionHandler.HandleException( ex, UNABLE_TO_RETRIEVE_LICENSE_ERROR_CODE );
        // Only LicenseNotFoundException is passed to the handler before being rethrown. Other
        // exceptions propagate as they are, and in both cases the license file is not updated.
        throw;
      }

      // Runs only after a retrieval that did not throw, and it writes whatever was stored, null
      // included.
      m_LicenseFileCreator.UpdateLicenseFile( m_License );
    }

    #endregion
  }
}
