/*
 * Reports whether the Aldevel index configuration can be built from the Sitecore configuration
 * node, exposed as one named verification test. The constructor and the test both call
 * GetAldevelIndexConfiguration, which logs any creation failure and rethrows it as
 * AldevelIndexConfigurationException. The constructor therefore fails outright, while the test
 * hands its throwing lambda to the base class's VerifyComponent.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Aldevel.Framework.Configuration;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Log;
using Sitecore.Configuration;

namespace Aldevel.SearchProvider.Applications
{
  public class StateVerifier : BaseVerifier
  {
      #region Fields

    private readonly CommonStateVerifier m_CommonStateVerifier;
    public AldevelIndexConfiguration IndexConfiguration { get; private set; }

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    #endregion

    #region Properties

    #region Public

    public bool IsCloudEnvironment { get; private set; }

    #endregion

    #endregion

    #region Constructors

    /// <summary>
    /// Throws AldevelIndexConfigurationException when the configuration cannot be created, so a
    /// failing setup already fails at construction.
    /// </summary>
    public StateVerifier()
    {
      IndexConfiguration = GetAldevelIndexConfiguration();
      // Read once here. Later configuration changes do not update it.
      IsCloudEnvironment = IndexConfiguration.IsAldevelCloudPlatform;
      m_CommonStateVerifier = new CommonStateVerifier(new SitecoreFactoryWrapper());
    }

    public VerificationResponse GetAldevelEnabledState(string p_ComponentName)
    {
      return VerifyComponent(
        () =>
        {
          // The result is discarded. The call only checks that creation still succeeds on each
          // run, rather than relying on the instance built in the constructor.
          GetAldevelIndexConfiguration();
          return new VerificationResponse(VerificationResponseStatus.Success, SUCCESS_MESSAGE, p_ComponentName);
        },
        p_ComponentName);
    }

    #endregion

    #region IVerifier Members

    public override IEnumerable<string> GetTestNames()
    {
      return new[]
             {
               ALDEVEL_ENABLED
             };
    }

    public override IEnumerable<VerificationResponse> GetTestResults()
    {
      // Names and results have one entry each, in the same order, so each result lines up with its
      // name by position.
      return new[]
             {
               GetAldevelEnabledState(ALDEVEL_ENABLED)
             };
    }

    #endregion

    #region Private methods

    private AldevelIndexConfiguration GetAldevelIndexConfiguration()
    {
      try
      {
        return Factory.CreateObject<AldevelIndexConfiguration>(Factory.GetConfigNode("/sitecore/aldevel/defaultIndexConfiguration"));
      }
      catch (Exception exception)
      {
        s_Logger.Error(exception.Message, exception);
        // After logging, the caught exception is kept as the inner exception, so callers get the
        // fixed message plus the cause.
        throw new AldevelIndexConfigurationException(ALDEVEL_CONFIGURATION_NODE_ERROR_MESSAGE, exception);
      }
    }

    #endregion 

    #region Public Constant string

    public const string ALDEVEL_ENABLED = "Aldevel for Sitecore is enabled";

    #endregion

    #region Private Constant string

    private const string ALDEVEL_CONFIGURATION_NODE_ERROR_MESSAGE = @"An error has occurred when creating the Aldevel Index Configuration. Aldevel for Sitecore might not be activated.";

    #endregion
  }
}
