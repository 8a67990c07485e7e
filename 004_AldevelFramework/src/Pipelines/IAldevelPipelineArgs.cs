namespace Aldevel.Framework.Pipelines
{
  /// <summary>
  /// Common arguments for framework pipelines; processors can read IsValid to skip work.
  /// </summary>
  public interface IAldevelPipelineArgs
  {
    /// <summary>
    /// A descriptive name for the pipeline (Example, AddFiltersToRequest).
    /// </summary>
    string PipelineName { get; }

    /// <summary>
    /// Has the pipeline been aborted due to business logic or disabled.
    /// </summary>
     bool IsValid { get; }
  }
}
