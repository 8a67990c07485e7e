/*
 * Builds the combined body indexing updater for one configuration document. The legacy HTML
 * updater and the executeGetBinaryData updater are both created over the same XmlDocument and
 * share one pipeline configuration helper. They are then wrapped so callers deal with a single
 * updater.
 */
using System.Xml;

using Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.Configuration
{
  /// <summary>
  /// See the note about BodyIndexingConfigurationUpdater's visibility.  The same applies here.
  /// </summary>
  internal class BodyIndexingConfigurationUpdaterFactory : IBodyIndexingConfigurationUpdaterFactory
  {
    private readonly IPipelineConfigurationHelper m_PipelineConfigurationHelper;

    /// <summary>
    /// The parameterless constructor uses a default PipelineConfigurationHelper, while the internal
    /// one accepts any helper.
    /// </summary>
    public BodyIndexingConfigurationUpdaterFactory()
      : this(new PipelineConfigurationHelper())
    {
    }

    internal BodyIndexingConfigurationUpdaterFactory(IPipelineConfigurationHelper p_PipelineConfigurationHelper)
    {
      Precondition.NotNull(p_PipelineConfigurationHelper, () => p_PipelineConfigurationHelper);

      m_PipelineConfigurationHelper = p_PipelineConfigurationHelper;
    }

    public IBodyIndexingConfigurationUpdater Create(XmlDocument p_Config)
    {
      Precondition.NotNull(p_Config, () => p_Config);

      var legacyHtmlConfigurationUpdater = new BodyIndexingHtmlContentInBodyWithRequestsConfigurationUpdater(p_Config, m_PipelineConfigurationHelper);

      var executeGetBinaryDataConfigurationUpdater = new BodyIndexingExecuteGetBinaryDataConfigurationUpdater(p_Config, m_PipelineConfigurationHelper);

      // Argument order matters: the first is treated as the legacy updater and the second is the
      // one added when neither is enabled.
      return new BodyIndexingConfigurationUpdater(legacyHtmlConfigurationUpdater, executeGetBinaryDataConfigurationUpdater);
    }
  }
}
