using Aldevel.Framework.Configuration;

namespace Aldevel.SearchProvider.Utils.SecurityProviderConversion
{
  /// <summary>
  /// Creates and gets <see cref="ISecurityProviderConversionHelper"/> according to index name.
  /// </summary>
  public interface ISecurityProviderConversionHelperFactory
  {
    /// <summary>
    /// Register an index name and its <see cref="ISecurityProviderConversionHelper"/>.
    /// </summary>
    /// <param name="p_ProviderIndex">The provider index.</param>
    /// <returns><see cref="ISecurityProviderConversionHelper"/> registered.</returns>
    ISecurityProviderConversionHelper RegisterIndex(IProviderIndex p_ProviderIndex);

    /// <summary>
    /// Gets a <see cref="ISecurityProviderConversionHelper"/> by index name.
    /// </summary>
    /// <param name="p_IndexName">Name of index.</param>
    /// <returns>Instance of <see cref="ISecurityProviderConversionHelper"/>.</returns>
    ISecurityProviderConversionHelper GetSecurityProviderConversionHelper(string p_IndexName);
  }
}
