/*
 * Collects component verification results for display in one list, which callers read after
 * Initialize or a refresh. Initialize checks whether Aldevel is enabled and, in a cloud
 * environment, fills the list with a default entry for each named test.
 * RefreshComponentStatesSection then either runs all the cloud tests or, when Aldevel was not
 * enabled, only retries loading the configuration. Whenever building a StateVerifier throws a
 * configuration exception, a failure entry is added to the list, so HasAFailedTest reports it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Log;

namespace Aldevel.SearchProvider.Applications.Admin
{
  public class StateVerifierWrapper
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    private const string SITECORE_CONFIG_LOAD_ERROR = "An error occurred while loading the configuration.";

    private readonly ISitecoreFactory m_SitecoreFactory;

    /// <summary>
    /// Initialize and both refresh paths replace this with a new list, so results do not pile up
    /// across those calls.
    /// </summary>
    private List<VerificationResponse> m_StateList;
    /// <summary>
    /// Set only by Initialize. The refresh methods read it but never change it, so a configuration
    /// that loads later is only picked up by calling Initialize again.
    /// </summary>
    private bool m_IsAldevelEnabled;
    private bool m_IsCloudEnvironment;

    public StateVerifierWrapper(ISitecoreFactory p_SitecoreFactory)
    {
      m_SitecoreFactory = p_SitecoreFactory;
      m_StateList = new List<VerificationResponse>();
    }

    public void Initialize()
    {
      m_IsAldevelEnabled = false;
      m_StateList = new List<VerificationResponse>();

      var stateVerifier = CreateStateVerifier();

      if(stateVerifier != null)
      {

        var isAldevelEnabled = stateVerifier.GetAldevelEnabledState("Aldevel for Sitecore is enabled");
        if(isAldevelEnabled.Status == VerificationResponseStatus.Success)
        {
          m_IsAldevelEnabled = true;
          m_IsCloudEnvironment = stateVerifier.IsCloudEnvironment;
          if(m_IsCloudEnvironment)
          {
            SetCloudDefaultStates(stateVerifier);
          }
        }
      }
    }

    public void RefreshCloudStates()
    {
      m_StateList = new List<VerificationResponse>();
      var stateVerifier = CreateStateVerifier();
      if (stateVerifier == null)
      {
        return;
      }
      var commonStateVerifier = new CommonStateVerifier(m_SitecoreFactory);
      var pipelineVerifier = new PipelineVerifier();
      var cloudStateVerifier = new CloudStateVerifier(stateVerifier.IndexConfiguration.CloudPlatformConfiguration);

      m_StateList = new List<VerificationResponse>();

      // Results from the four verifiers are merged with Union and sorted by component name,
      // replacing the default entries set by Initialize.
      m_StateList.AddRange(stateVerifier.GetTestResults().Union(commonStateVerifier.GetTestResults()).Union(pipelineVerifier.GetTestResults()).Union(cloudStateVerifier.GetTestResults()).OrderBy(state => state.ComponentName));
    }

    public void RefreshComponentStatesSection()
    {
      // An enabled setup that is not in the cloud has nothing to refresh and keeps its current
      // list.
      if (m_IsAldevelEnabled)
      {
        if (m_IsCloudEnvironment)
        {
          RefreshCloudStates();
        }
      }
      else
      {
        RefreshAldevelEnabledState();
      }
    }

    public IEnumerable<VerificationResponse> GetVerificationResponses()
    {
      return m_StateList;
    }

    public bool HasAFailedTest()
    {
      return m_StateList.Any(testState => testState.Status == VerificationResponseStatus.Failure);
    }

    private void RefreshAldevelEnabledState()
    {
      m_StateList = new List<VerificationResponse>();
      // The verifier is discarded. The call only matters for the failure entry it adds when the
      // configuration cannot be loaded.
      CreateStateVerifier();
    }

    private void SetCloudDefaultStates(StateVerifier p_StateVerifier)
    {
      var commonStateVerifier = new CommonStateVerifier(m_SitecoreFactory);
      var pipelineVerifier = new PipelineVerifier();
      var cloudStateVerifier = new CloudStateVerifier(p_StateVerifier.IndexConfiguration.CloudPlatformConfiguration);

      // Union on the name strings drops duplicate test names, so each name gets one default entry,
      // in alphabetical order.
      var componentNames = commonStateVerifier.GetTestNames().Union(pipelineVerifier.GetTestNames()).Union(cloudStateVerifier.GetTestNames()).OrderBy(name => name);
      m_StateList.AddRange(componentNames.Select(CreateDefaultState));
    }

    private StateVerifier CreateStateVerifier()
    {
      StateVerifier stateVerifier = null;
      try
      {
        stateVerifier = new StateVerifier();
      }
      catch (AldevelIndexConfigurationException e)
      {
        s_Logger.Error(SITECORE_CONFIG_LOAD_ERROR, e);
        // The text is the exception message, a blank line, then the full exception text with its
        // stack trace: for example "Bad config", two newlines, then the exception dump.
        var msg = string.Format("{0}{1}{1}{2}", e.Message, Environment.NewLine, e);
        m_StateList.Add(new VerificationResponse(VerificationResponseStatus.Failure, SITECORE_CONFIG_LOAD_ERROR, msg, "Aldevel for Sitecore is enabled"));
      }

      return stateVerifier;
    }

    private VerificationResponse CreateDefaultState(string p_ComponentName)
    {
      return new VerificationResponse(p_ComponentName, true);
    }
  }
}
