using Aldevel.Framework.Configuration.ForeignKeys;

namespace Aldevel.AbstractLayer.ForeignKeys
{
  /// <summary>
  /// Represents a CES administration module capable of handling the foreign keys operations
  /// </summary>
  public interface IForeignKeysHandler
  {
    /// <summary>
    /// Updates the foreign keys definitions.
    /// </summary>
    /// <param name="p_ForeignKeysConfiguration">The foreign keys configuration.</param>
    void UpdateForeignKeys(ForeignKeysConfiguration p_ForeignKeysConfiguration);
  }
}
