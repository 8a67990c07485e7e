/*
 * Runs after a Sitecore package installation. When the run is an install job and at least one
 * required feature is not yet in place, it asks the client to open a post-installation wizard.
 * Feature checks are delegated to the validators supplied at construction; by default these check
 * the license and a REST endpoint. While triggering the wizard, it also clears the client-side
 * restart checkboxes.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;

using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Jobs;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Applications.Features;
using Aldevel.SearchProvider.Licensing;
using Sitecore.Install.Framework;
using Sitecore.Jobs.AsyncUI;

namespace Aldevel.SearchProvider.Applications.Shell.Installation
{
  public class AldevelSearchProviderPostInstallationStep : IPostStep
  {
    #region Fields

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Checked in order by AreAllFeaturesInstalled; an empty collection counts as all installed.
    /// </summary>
    private readonly IEnumerable<IInstalledFeatureValidator> m_FeatureValidators;

    private readonly IJobUtilities m_JobUtilities;

    #endregion

    #region Constructors

    public AldevelSearchProviderPostInstallationStep() : this(new IInstalledFeatureValidator[]
                                                            {
                                                              new LicenseInstalledValidator(LicenseManagerSingleton.LicenseManager),
                                                              new RestEndpointInstalledValidator(new SitecoreFactoryWrapper())
                                                            }, new JobUtilities())
    {
    }

    public AldevelSearchProviderPostInstallationStep(IEnumerable<IInstalledFeatureValidator> p_FeatureValidators, IAldevelSettings p_AldevelSettings) : this(p_FeatureValidators, new JobUtilities())
    {
    }

    internal AldevelSearchProviderPostInstallationStep(IEnumerable<IInstalledFeatureValidator> p_FeatureValidators, IJobUtilities p_JobUtilities)
    {
      Precondition.NotNull(p_FeatureValidators, () => p_FeatureValidators);
      Precondition.NotNull(p_JobUtilities, () => p_JobUtilities);

      m_FeatureValidators = p_FeatureValidators;
      m_JobUtilities = p_JobUtilities;
    }

    #endregion

    #region IPostStep Members

    public void Run(ITaskOutput p_Output, NameValueCollection p_Metadata)
    {
      s_Logger.TraceEntering("Run");

      Precondition.NotNull(p_Output, () => p_Output);
      Precondition.NotNull(p_Metadata, () => p_Metadata);

      // Because && short-circuits, the validators only run when the current job is an install job.
      if (m_JobUtilities.IsCurrentJobAnInstallJob() && !AreAllFeaturesInstalled())
      {
        // Sends the message that opens the wizard, then queues two scripts that uncheck the
        // "Restart" and "RestartServer" checkboxes if those elements exist.
        JobContext.SendMessage("aldevel:OpenPostInstallationWizard");
        JobContext.MessageQueue.PutMessage(new EvalMessage("(function() { var checkboxClient = $('Restart'); if (checkboxClient) { checkboxClient.checked = false; } })();"));
        JobContext.MessageQueue.PutMessage(new EvalMessage("(function() { var checkboxServer = $('RestartServer'); if (checkboxServer) { checkboxServer.checked = false; } })();"));
      }

      s_Logger.TraceExiting("Run");
    }

    #endregion

    #region Private methods

    private bool AreAllFeaturesInstalled()
    {
      // All stops at the first validator that reports false.
      return m_FeatureValidators.All(validator => validator.IsFeatureInstalled());
    }

    #endregion
  }
}
