using System.Collections.Generic;
using Aldevel.CloudPlatformClientBase.CloudObjects;

namespace Aldevel.CloudPlatformClient.FieldsManagement
{
  /// <summary>
  /// Class that represents the data needed to commit changes to the cloud.
  /// </summary>
  internal class FieldsUpdateTransaction
  {
    /// <summary>
    /// Gets the fields to be the created.
    /// </summary>
    public List<CloudFieldConfig> FieldsToAdd { get; private set; }

    /// <summary>
    /// Gets the fields to be updated.
    /// </summary>
    public List<CloudFieldConfig> FieldsToUpdate { get; private set; }

    /// <summary>
    /// Gets the fields to be recreated.
    /// </summary>
    public List<CloudFieldConfig> FieldsToRecreate { get; private set; }

    /// <summary>
    /// Gets the fields to be mapped.
    /// </summary>
    public List<CloudFieldConfig> FieldsToMap { get; private set; }

    /// <summary>
    /// Gets the fields to be unmapped.
    /// </summary>
    public List<CloudFieldConfig> FieldsToUnmap { get; private set; }

    /// <summary>
    /// Initializes a new instance of the FieldsUpdateTransaction class.
    /// </summary>
    public FieldsUpdateTransaction()
    {
      // The lists are created once here and exposed with private setters, so callers fill them in
      // place and can never see null.
      FieldsToAdd = new List<CloudFieldConfig>();
      FieldsToUpdate = new List<CloudFieldConfig>();
      FieldsToRecreate = new List<CloudFieldConfig>();
      FieldsToMap = new List<CloudFieldConfig>();
      FieldsToUnmap = new List<CloudFieldConfig>();
    }
  }
}
