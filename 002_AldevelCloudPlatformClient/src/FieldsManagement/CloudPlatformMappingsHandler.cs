using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.CloudObjects.Fields;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;

namespace Aldevel.CloudPlatformClient.FieldsManagement
{
  /// <summary>
  /// A cloud platform mappings handler.
  /// </summary>
  internal class CloudPlatformMappingsHandler : ICloudPlatformMappingsHandler
  {
    #region Private static fields

    /// <summary>
    /// A logger to track this class.
    /// </summary>
    static private readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    #endregion Private static fields

    /// <summary>
    /// Saves the cloud platform client.
    /// </summary>
    private readonly ICloudPlatformClient m_CloudPlatformClient;

    /// <summary>
    /// Initializes a new instance of the CloudPlatformMappingsHandler class.
    /// </summary>
    /// <param name="p_CloudPlatformClient">The cloud platform client.</param>
    public CloudPlatformMappingsHandler(ICloudPlatformClient p_CloudPlatformClient)
    {
      Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);
      m_CloudPlatformClient = p_CloudPlatformClient;
    }

    #region Implementation of ICloudPlatformMappingsHandler

    /// <summary>
    /// Adds new field mappings for a specified source.
    /// </summary>
    /// <remarks>If a mapping rule already exists with the same field name then the new field mapping rules will only extend the existing rule's already existing mappings.</remarks>
    /// <param name="p_SourceName">The name of the source retrieving the mapping rules.</param>
    /// <param name="p_MappingRules">The new mapping rules to be added.</param>
    public void AddMappings(string p_SourceName, IEnumerable<MappingRuleConfig> p_MappingRules)
    {
      // Entering and exiting traces are paired; an exception from a precondition or the client
      // call skips the exiting trace.
      s_Logger.TraceEntering("AddMappings");
      Precondition.NotEmpty(p_SourceName, () => p_SourceName);
      Precondition.NotNull(p_MappingRules, () => p_MappingRules);

      // The current rules are copied into a list so new rules can be appended and the whole set
      // written back in one update.
      List<MappingRuleConfig> oldMappingRules = m_CloudPlatformClient.GetCommonMappingRules(p_SourceName).ToList();

      int numberOfRulesAdded = 0;
      int numberOfRulesUpdated = 0;
      foreach (MappingRuleConfig mappingRule in p_MappingRules)
      {
        // Field names match case-insensitively, so "Title" and "title" are treated as the same
        // rule and the incoming one merges into the existing one.
        MappingRuleConfig oldRule = oldMappingRules.FirstOrDefault(rule => rule.Field.EqualsIgnoreCase(mappingRule.Field));

        if (oldRule == null)
        {
          // The incoming rule object itself is added, so a later incoming rule with the same field
          // name in this batch merges into it rather than being added twice.
          oldMappingRules.Add(mappingRule);
          ++numberOfRulesAdded;
        }
        else if (oldRule.MergeContent(mappingRule.Content))
        {
          ++numberOfRulesUpdated;
        }
      }

      // The cloud update is skipped entirely when nothing was added or changed, so repeated calls
      // with the same rules cause no writes.
      if (numberOfRulesAdded > 0 || numberOfRulesUpdated > 0)
      {
        s_Logger.Info("Updating mappings for source {0}, {1} rules added and {2} rules updated.", p_SourceName, numberOfRulesAdded, numberOfRulesUpdated);
        m_CloudPlatformClient.UpdateCommonMappingRules(p_SourceName, oldMappingRules);
      }

      s_Logger.TraceExiting("AddMappings");
    }
    /// <summary>
    /// Removes mappings for a specified source.
    /// </summary>
    /// <param name="p_SourceName">The name of the source removing the mappings.</param>
    /// <param name="p_FieldMappingRulesToRemove">The identifiers for the field mapping rules to remove.</param>
    /// <returns>The field mapping rules that have been removed.</returns>
    public IEnumerable<MappingRuleConfig> RemoveMappings(string p_SourceName, IEnumerable<string> p_FieldMappingRulesToRemove)
    {
      s_Logger.TraceEntering("RemoveMappings");
      Precondition.NotEmpty(p_SourceName, () => p_SourceName);
      Precondition.NotNull(p_FieldMappingRulesToRemove, () => p_FieldMappingRulesToRemove);

      // Rules are read fresh from the client on each call, so removals are applied against the
      // current cloud state.
      List<MappingRuleConfig> oldMappingRules = m_CloudPlatformClient.GetCommonMappingRules(p_SourceName).ToList();

      List<MappingRuleConfig> mappingsRemoved = new List<MappingRuleConfig>();

      bool somethingChanged = false;
      foreach (string fieldName in p_FieldMappingRulesToRemove)
      {
        // Only the first case-insensitive match is removed per name; a duplicate name in the input
        // finds nothing on its second pass and is ignored.
        MappingRuleConfig oldRule = oldMappingRules.FirstOrDefault(rule => rule.Field.EqualsIgnoreCase(fieldName));

        if (oldRule != null)
        {
          oldMappingRules.Remove(oldRule);
          mappingsRemoved.Add(oldRule);
          somethingChanged = true;
        }
      }

      // Names with no matching rule are silently skipped, and an empty input or no matches leaves
      // the cloud untouched.
      if (somethingChanged)
      {
        s_Logger.Info("Updating mappings for source {0}, {1} rules removed.", p_SourceName, mappingsRemoved.Count);
        m_CloudPlatformClient.UpdateCommonMappingRules(p_SourceName, oldMappingRules);
      }

      s_Logger.TraceExiting("RemoveMappings");

      // The returned list holds only rules actually removed, in input order, and is empty when
      // nothing matched.
      return mappingsRemoved;
    }

    #endregion
  }
}
