using Aldevel.Framework.Configuration;

namespace Aldevel.AbstractLayer.TopResults
{
  /// <summary>
  /// Represents a <see cref="IAdminModuleTopResultsHandler"/> factory.
  /// </summary>
  public interface IAdminModuleTopResultsHandlerFactory
  {
    /// <summary>
    /// Creates a <see cref="IAdminModuleTopResultsHandler"/>.
    /// </summary>
    /// <returns>The corresponding <see cref="IAdminModuleTopResultsHandler"/>.</returns>
    [System.Obsolete("Use \"CreateTopResultsHandler(AldevelIndexConfiguration)\" instead.")]
    IAdminModuleTopResultsHandler CreateTopResultsHandler();

    /// <summary>
    /// Creates a <see cref="IAdminModuleTopResultsHandler"/> from <paramref name="p_IndexConfiguration"/>.
    /// </summary>
    /// <param name="p_IndexConfiguration">The configuration to configure the top results and log values to.</param>
    /// <returns>The corresponding <see cref="IAdminModuleTopResultsHandler"/>.</returns>
    IAdminModuleTopResultsHandler CreateTopResultsHandler(AldevelIndexConfiguration p_IndexConfiguration);
  }
}
