using Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.Configuration
{
  /// <summary>
  /// This is a facade that provides a single point of access to the rich body indexing configuration updater.
  /// It was left as internal to avoid introducing unneeded abstractions to the public API.  
  /// Since it is not consumed outside of the library, there is no need to introduce an abstraction.
  /// </summary>
  internal class BodyIndexingConfigurationUpdater : IBodyIndexingConfigurationUpdater
  {
    private readonly IBodyIndexingConfigurationUpdater m_LegacyHtmlProcessorUpdater;
    private readonly IBodyIndexingConfigurationUpdater m_ExecuteGetBinaryDataPipelineProcessorUpdater;

    internal BodyIndexingConfigurationUpdater(IBodyIndexingConfigurationUpdater p_LegacyHtmlProcessorUpdater,
      IBodyIndexingConfigurationUpdater p_ExecuteGetBinaryDataPipelineProcessorUpdater)
    {
      Precondition.NotNull(p_LegacyHtmlProcessorUpdater, () => p_LegacyHtmlProcessorUpdater);
      Precondition.NotNull(p_ExecuteGetBinaryDataPipelineProcessorUpdater, () => p_ExecuteGetBinaryDataPipelineProcessorUpdater);

      m_LegacyHtmlProcessorUpdater = p_LegacyHtmlProcessorUpdater;
      m_ExecuteGetBinaryDataPipelineProcessorUpdater = p_ExecuteGetBinaryDataPipelineProcessorUpdater;      
    }

    public bool IsRichBodyIndexingEnabled()
    {
      // Enabled if either processor is configured.
      return m_LegacyHtmlProcessorUpdater.IsRichBodyIndexingEnabled() || m_ExecuteGetBinaryDataPipelineProcessorUpdater.IsRichBodyIndexingEnabled();
    }

    public void RemoveRichBodyIndexing()
    {
      // Both are removed so that neither body indexing path is left active.
      m_LegacyHtmlProcessorUpdater.RemoveRichBodyIndexing();
      m_ExecuteGetBinaryDataPipelineProcessorUpdater.RemoveRichBodyIndexing();
    }

    public void AddRichBodyIndexing()
    {
      /**
       * If neither are enabled, we will add in the executegetbinarydata processor.
       * It is better to have just one enabled at a time.
       */
      if(!m_ExecuteGetBinaryDataPipelineProcessorUpdater.IsRichBodyIndexingEnabled() && !m_LegacyHtmlProcessorUpdater.IsRichBodyIndexingEnabled())
      {
        // When one is already enabled, nothing is added, so at most one processor gets added.
        m_ExecuteGetBinaryDataPipelineProcessorUpdater.AddRichBodyIndexing();
      }
    }
  }
}
