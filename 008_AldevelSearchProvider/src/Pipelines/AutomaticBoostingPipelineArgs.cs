using System;
using System.Collections.Generic;
using System.Reflection;
using Aldevel.Analytics;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Fields.Analytics;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.SearchProvider.AutomaticBoosting;

namespace Aldevel.SearchProvider.Pipelines
{
  /// <summary>
  /// The arguments object for the automatic boosting pipeline.
  /// </summary>
  public class AutomaticBoostingPipelineArgs : AbstractAldevelPipelineArgs
  {
    private const string PIPELINE_NAME = "aldevelAutomaticBoostingPipeline";

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Initializes a new instance of the <see cref="AutomaticBoostingPipelineArgs" /> class.
    /// </summary>
    /// <param name="p_Profiles">The profiles.</param>
    /// <param name="p_Database">The database.</param>
    public AutomaticBoostingPipelineArgs(IEnumerable<IProfile> p_Profiles, IDatabaseWrapper p_Database, IFieldNameTranslator p_FieldNameTranslator, Func<string, IDatabaseWrapper, ITrackingField> p_TrackingFieldDelegate)
    {
      s_Logger.TraceEntering(nameof(AutomaticBoostingPipelineArgs));

      Precondition.NotNull(p_Profiles, () => p_Profiles);
      Precondition.NotNull(p_Database, () => p_Database);
      Precondition.NotNull(p_FieldNameTranslator, () => p_FieldNameTranslator);
      Precondition.NotNull(p_TrackingFieldDelegate, () => p_TrackingFieldDelegate);

      this.Database = p_Database;
      this.FieldNameTranslator = p_FieldNameTranslator;
      this.PipelineName = PIPELINE_NAME;
      this.IsValid = true;
      // Profiles is stored as given and not copied, so a lazy sequence is enumerated again each
      // time a processor reads it.
      this.Profiles = p_Profiles;
      // The output collections start empty rather than null, so processors can add to them without
      // a null check.
      this.RankingExpressions = new List<string>();
      this.RankingFunctions = new List<string>();
      // Keyed by string, one set of boosting parameters per key; adding the same key twice with
      // Add throws.
      this.ProfilesBoostingParameters = new Dictionary<string, ProfileBoostingParameters>();
      // Processors call this delegate with a name and database to build each tracking field.
      this.TrackingFieldDelegate = p_TrackingFieldDelegate;

      s_Logger.TraceExiting(nameof(AutomaticBoostingPipelineArgs));
    }

    /// <summary>
    /// Gets or sets the database.
    /// </summary>
    public IDatabaseWrapper Database { get; set; }
    
    public IFieldNameTranslator FieldNameTranslator { get; set; }

    public IEnumerable<IProfile> Profiles { get; set; }
    
    /// <summary>
    /// Gets or sets a delegate to create a new tracking field instance.
    /// This is required since the pipeline item does not now if the tracking field represents
    /// an event, visit, or profile.
    /// </summary>
    public Func<string, IDatabaseWrapper, ITrackingField> TrackingFieldDelegate { get; set; }

    /// <summary>
    /// Gets or sets the valid.
    /// </summary>
    /// <value>
    /// The valid.
    /// </value>
    public override sealed bool IsValid { get; set; }

    /// <summary>
    /// Gets the name of the pipeline.
    /// </summary>
    /// <value>
    /// The name of the pipeline.
    /// </value>
    public override sealed string PipelineName { get; protected set; }

    public IDictionary<string, ProfileBoostingParameters> ProfilesBoostingParameters { get; set; }

    public IList<string> RankingExpressions { get; set; }
    public IList<string> RankingFunctions { get; set; }
  }
}
