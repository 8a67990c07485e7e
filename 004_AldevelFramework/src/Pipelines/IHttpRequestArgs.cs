namespace Aldevel.Framework.Pipelines
{
  /// <summary>
  /// Request arguments that let a processor stop the pipeline early.
  /// </summary>
  public interface IHttpRequestArgs
  {
    /// <summary>
    /// The file path to the request.
    /// </summary>
    string RequestFilePath { get; }

    /// <summary>
    /// Aborts the preprocess request pipeline.
    /// </summary>
    void AbortPipeline();
  }
}
