/*
 * Replaces the token $GenerateNewUniqueId in the pipeline's text with a generated ID. Matching
 * ignores case, and the ID source can be injected for tests.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.UI.Extensions;


namespace Aldevel.UI.PipelineProcessors.ResolveTextWithTokens
{
  /// <summary>The guid token processor.</summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class GuidTokenProcessor : IProcessor<TextWithTokensPipelineArgs>
  {
    #region Static Members

    public const string GUID_TOKEN = "$GenerateNewUniqueId";

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    #endregion

    /// <summary>
    /// Called once per Process call, not once per match.
    /// </summary>
    private readonly Func<string> m_IDGenerator;

    /// <summary>
    /// The default produces a new Sitecore ID in its rendering-safe string form.
    /// </summary>
    public GuidTokenProcessor()
      : this(() => Sitecore.Data.ID.NewID.ToStringSafeForRendering())
    {
    }

    public GuidTokenProcessor(Func<string> p_IDGenerator)
    {
      Precondition.NotNull(p_IDGenerator, () => () => p_IDGenerator);

      m_IDGenerator = p_IDGenerator;
    }

    public void Process(TextWithTokensPipelineArgs p_Args)
    {
      s_Logger.TraceEntering("Process");
      Precondition.NotNull(p_Args, () => () => p_Args);

      // The token is escaped so "$" matches literally. Because one ID is generated before
      // replacing, "a $GenerateNewUniqueId b $generatenewuniqueid" gets the same ID in both
      // places.
      p_Args.Value = Regex.Replace(p_Args.Value, Regex.Escape(GUID_TOKEN), m_IDGenerator.Invoke(), RegexOptions.IgnoreCase);

      s_Logger.TraceExiting("Process");
    }
  }
}
