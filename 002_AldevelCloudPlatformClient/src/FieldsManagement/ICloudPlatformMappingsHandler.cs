using System.Collections.Generic;
using Aldevel.CloudPlatformClientBase.CloudObjects.Fields;

namespace Aldevel.CloudPlatformClient.FieldsManagement
{
  /// <summary>
  /// Adds or removes field mapping rules on one source. RemoveMappings takes mapped field names and
  /// returns the rule configurations that correspond to them.
  /// </summary>
  interface ICloudPlatformMappingsHandler
  {
    /// <summary>
    /// Adds CloudFieldMapping to this CloudSource.
    /// </summary>
    /// <param name="p_SourceName">The name of the Source we want to add mapping for.</param>
    /// <param name="p_MappingRules">The collection of <see cref="MappingRuleConfig"/> to add.</param>
    void AddMappings(string p_SourceName, IEnumerable<MappingRuleConfig> p_MappingRules);

    /// <summary>
    /// Removes specified FieldMapping from this CloudSource.
    /// </summary>
    /// <param name="p_SourceName">The name of the Source we want to remove mapping from.</param>
    /// <param name="p_FieldMappingRulesToRemove">The field names mapped for which the mapping rules should be removed.</param>
    IEnumerable<MappingRuleConfig> RemoveMappings(string p_SourceName, IEnumerable<string> p_FieldMappingRulesToRemove);
  }
}
