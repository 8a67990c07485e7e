/*
 * Runs a clean-up after rebuild for a list of indexes, but only when configuration enables it;
 * otherwise it logs a deprecation notice. Run splits the semicolon-separated IndexesToCleanUp into
 * names and passes them, with DelayBeforeCleanUp, to the performer, which does the actual work.
 * The parameterless constructor builds a default CleanUpAfterRebuildPerformer, and the other
 * constructor lets a performer be injected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.CloudPlatformClient.CleanUpAfterRebuild;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;

namespace Aldevel.CloudPlatformClient.Agents
{
  public class CleanUpAfterRebuildAgent
  {
    private readonly ICleanUpAfterRebuildPerformer m_CleanUpAfterRebuildPerformer;

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Gets or sets name of indexes to clean up.
    /// </summary>
    public string IndexesToCleanUp { get; set; }

    /// <summary>
    /// Delay to wait before cleaning-up.
    /// </summary>
    public int DelayBeforeCleanUp { get; set; }

    /// <summary>
    /// Gets or sets a boolean value indicating if the agent is enabled or not.
    /// </summary>
    /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
    public bool Enabled { get; set; }

    public CleanUpAfterRebuildAgent() : this(new CleanUpAfterRebuildPerformer())
    {
    }

    public CleanUpAfterRebuildAgent(ICleanUpAfterRebuildPerformer p_CleanUpAfterRebuildPerformer)
    {
      Precondition.NotNull(p_CleanUpAfterRebuildPerformer, () => p_CleanUpAfterRebuildPerformer);

      m_CleanUpAfterRebuildPerformer = p_CleanUpAfterRebuildPerformer;

      // Disabled unless configuration sets it, so a newly built agent only logs the notice when it
      // runs.
      Enabled = false;
    }

    public void Run()
    {
      s_Logger.TraceEntering("Run");

      if (Enabled)
      {
        var iIndexesNames = ParseIndexesNames();
        m_CleanUpAfterRebuildPerformer.ExecuteCleanUp(iIndexesNames, DelayBeforeCleanUp);
      }
      else
      {
        LogAsWarningOnFirstOccurrence(string.Format(
          "The \"{0}\" agent is deprecated and is currently disabled. You should remove the agent from the configuration file." +
          " However, you can enable the processor by setting \"<enabled>True</enabled>\" in the agent configuration.", GetType().FullName));
      }

      s_Logger.TraceExiting("Run");
    }

    /// <summary>
    /// Splits on ';' and drops empty entries, so "a;;b;" yields "a" and "b". Null or empty input
    /// yields an empty sequence, never null.
    /// </summary>
    private IEnumerable<string> ParseIndexesNames()
    {
      var iSourcesNames = Enumerable.Empty<string>();
      if (!string.IsNullOrEmpty(IndexesToCleanUp))
      {
        iSourcesNames = IndexesToCleanUp.Split(new[]{';'}, StringSplitOptions.RemoveEmptyEntries);
      }
      return iSourcesNames;
    }

    /// <summary>
    /// Static, so every agent instance in the process shares this flag. The first disabled run
    /// anywhere logs a warning, and later runs log the same text at debug level.
    /// </summary>
    private static bool s_AgentDisabledWarningDisplayed;
    private static void LogAsWarningOnFirstOccurrence(string p_Message)
    {
      if (!s_AgentDisabledWarningDisplayed)
      {
        s_Logger.Warn(p_Message); // Only display warning once
        s_AgentDisabledWarningDisplayed = true;
      }
      else
      {
        s_Logger.Debug(p_Message);
      }
    }
  }
}
