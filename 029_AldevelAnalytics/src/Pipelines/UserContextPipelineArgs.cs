/*
 * Carries the Sitecore context and a map of current values through the aldevelUserContext
 * pipeline, and requires both to be non-null at construction. IsValid is a plain settable flag
 * with no logic behind it, so any holder of the args can read or change it.
 */
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Utils;

namespace Aldevel.Analytics.Pipelines
{
  public class UserContextPipelineArgs : AbstractAldevelPipelineArgs
  {
    #region Constants and Fields

    private const string PIPELINE_NAME = "aldevelUserContext";

    #endregion

    #region Properties

    public ISitecoreContext SitecoreContext { get; protected set; }

    /// <summary>
    /// The map is stored by reference, not copied, so entries that pipeline processors add or
    /// change are visible to the caller that passed it in.
    /// </summary>
    public IDictionary<string, string> CurrentValues { get; protected set; }

    /// <summary>
    /// Sealed and set once in the constructor, so every instance reports aldevelUserContext.
    /// </summary>
    public sealed override string PipelineName { get; protected set; }

    public override bool IsValid { get; set; }

    #endregion

    #region Constructor

    public UserContextPipelineArgs(ISitecoreContext p_SitecoreContext, IDictionary<string, string> p_CurrentValues)
    {
      Precondition.NotNull(() => p_SitecoreContext);
      Precondition.NotNull(() => p_CurrentValues);

      SitecoreContext = p_SitecoreContext;
      CurrentValues = p_CurrentValues;
      PipelineName = PIPELINE_NAME;
    }

    #endregion
  }
}
