using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Aldevel.SearchProvider.Pipelines
{
  /// <summary>
  /// Class hijacking the external index configuration paths resolution pipeline in order to provide
  /// a method to determine which external index configuration file to load.
  /// </summary>
  [Obsolete("This class should not be used anymore as search indexes are loaded automatically by Sitecore.", false)]
  public class AldevelExternalIndexConfigurationPathsArgs : AbstractAldevelPipelineArgs
  {
    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    public AldevelExternalIndexConfigurationPathsArgs()
    {
      // Each new instance starts valid with an empty path list, so processors only need to append
      // paths or clear IsValid.
      s_Logger.TraceEntering(nameof(AldevelExternalIndexConfigurationPathsArgs));
      ExternalIndexConfigurationPaths = new List<string>();
      IsValid = true;
      // The pipeline name is fixed here and the property is sealed, so subclasses cannot point
      // these args at another pipeline.
      PipelineName = PIPELINE_NAME;
      s_Logger.TraceExiting(nameof(AldevelExternalIndexConfigurationPathsArgs));
    }

    #endregion 

    #region Attributes

    private const string PIPELINE_NAME = "aldevelExternalIndexConfigurationPathsPipeline";
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the external index configuration paths 
    /// to force Aldevel to load.
    /// </summary>
    public List<string> ExternalIndexConfigurationPaths { get; private set; }

    /// <summary>
    /// Gets the pipeline name. Should never change;
    /// </summary>
    public sealed override string PipelineName { get; protected set; }

    /// <summary>
    /// The pipeline validity.
    /// </summary>
    /// <remarks>
    /// This is used to determine whether we want to proceed with the pipeline
    /// and situations where certain processors may want to abort pipeline processing.
    /// </remarks>
    public sealed override bool IsValid { get; set; }

    #endregion
  }
}
