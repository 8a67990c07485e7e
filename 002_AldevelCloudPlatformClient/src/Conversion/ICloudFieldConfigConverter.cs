using System.Collections.Generic;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.CloudPlatformClientBase.CloudObjects.Fields;
using Aldevel.Framework.Fields.Config;
using Aldevel.CloudPlatformClient.DocumentManagement;

namespace Aldevel.CloudPlatformClient.Conversion
{
  /// <summary>
  /// Maps framework field configurations to cloud field configurations. The list overload offers
  /// the same conversion for many items. It returns a lazy sequence, so it may be evaluated once
  /// per enumeration unless the caller materializes it.
  /// </summary>
  public interface ICloudFieldConfigConverter
  {
    /// <summary>
    /// Converts the <see cref="FieldConfig"/> object to an <see cref="CloudFieldConfig"/>
    /// </summary>
    /// <param name="p_FieldConfig">Field Config to convert</param>
    /// <returns><see cref="CloudFieldConfig"/></returns>
    CloudFieldConfig ConvertToIndexFieldConfig(FieldConfig p_FieldConfig);

    /// <summary>
    /// Converts the <see cref="FieldConfig"/> list to <see cref="CloudFieldConfig"/>
    /// </summary>
    /// <param name="p_FieldConfigList">Field Config list to convert</param>
    /// <returns>Collection of <see cref="CloudFieldConfig"/></returns>
    IEnumerable<CloudFieldConfig> ConvertToIndexFieldConfigList(IEnumerable<FieldConfig> p_FieldConfigList);
  }
}
