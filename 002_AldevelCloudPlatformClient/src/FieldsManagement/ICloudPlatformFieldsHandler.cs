using System.Collections.Generic;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.Framework.Databases;

namespace Aldevel.CloudPlatformClient.FieldsManagement
{
  /// <summary>
  /// Manages fields and mappings for a source. Unused fields are only flagged for clean-up, and
  /// they stay until the next rebuild, so the unused count does not drop right after
  /// CleanUpUnusedFields. Call InitializeFieldsCache for an index before UpdateFields so that
  /// comparisons run against current data.
  /// </summary>
  public interface ICloudPlatformFieldsHandler
  {
    IIndexDatabaseProperties IndexDatabaseProperties { get; }
    /// <summary>
    /// Add CloudFields to this CloudSource.
    /// </summary>
    /// <param name="p_FieldsToAdd">Fields to add.</param>
    void AddFields(IList<CloudFieldConfig> p_FieldsToAdd);

    /// <summary>
    /// Sends a signal to delete unused Aldevel Fields. They will not be removed until the next rebuild.
    /// </summary>
    void CleanUpUnusedFields();

    /// <summary>
    /// Deletes Aldevel Fields.
    /// </summary>
    /// <param name="p_FieldsToDelete">Fields to delete.</param>
    void DeleteFields(IList<CloudFieldConfig> p_FieldsToDelete);

    /// <summary>
    /// Fetches the number of currently unused fields from Aldevel
    /// </summary>
    /// <returns>
    /// The number of unused fields.
    /// </returns>
    int GetUnusedFieldsCount();


    /// <summary>
    /// Loads the field cache for the named index. Its state is per index, so call it again for each
    /// index name.
    /// </summary>
    void InitializeFieldsCache(string p_IndexName);

    /// <summary>
    /// Updates fields of the source and mappings.
    /// </summary>
    /// <param name="p_SourceName">Source name.</param>
    /// <param name="p_IndexName">Index name.</param>
    /// <param name="p_HashedSourceName">Hashed source name.</param>
    /// <returns>An object that helps us determine what changed during field update.</returns>
    FieldsUpdateResults UpdateFields(string p_SourceName, string p_IndexName, string p_HashedSourceName);
  }
}
