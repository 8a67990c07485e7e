using System.Collections.Generic;
using System.Linq;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.CloudPlatformClientBase.CloudObjects.Fields;
using Aldevel.Framework.CNL;

namespace Aldevel.CloudPlatformClient.FieldsManagement
{
  /// <summary>
  /// Class that represents the results of a fields update.
  /// </summary>
  public class FieldsUpdateResults
  {
    /// <summary>
    /// Gets the mapping rules for the fields.
    /// </summary>
    public IEnumerable<MappingRuleConfig> MappingRules { get; internal set; }

    /// <summary>
    /// Gets or sets the mappings to remove.
    /// </summary>
    public IList<CloudFieldConfig> MappingsToRemove { get; set; }

    /// <summary>
    /// Gets or sets the fields to delete.
    /// </summary>
    public IList<CloudFieldConfig> FieldsToDelete { get; set; }

    /// <summary>
    /// Gets or sets the fields to recreate.
    /// </summary>
    public IList<CloudFieldConfig> FieldsToRecreate { get; set; }

    /// <summary>
    /// Initializes a new instance of the FieldsUpdateResults class.
    /// </summary>
    public FieldsUpdateResults()
    {
      // All lists start empty rather than null, so callers can add to them without checking.
      MappingRules = new List<MappingRuleConfig>();
      MappingsToRemove = new List<CloudFieldConfig>();
      FieldsToDelete = new List<CloudFieldConfig>();
      FieldsToRecreate = new List<CloudFieldConfig>();
    }

    /// <summary>
    /// Sets the mapping rules generated from the fields.
    /// </summary>
    /// <param name="p_Fields">The fields.</param>
    public void SetMappings(IList<CloudFieldConfig> p_Fields)
    {
      Precondition.NotNull(p_Fields, () => p_Fields);

      // Each field becomes one rule whose content references its Sitecore field name; for a field
      // Name "title" with SitecoreFieldName "Title" the rule is Field "title", Content
      // ["%[Title]"]. This replaces any previous MappingRules.
      MappingRules = p_Fields.Select(field => new MappingRuleConfig { Content = new List<string> { string.Format("%[{0}]", field.SitecoreFieldName) }, Field = field.Name }).ToList();
    }

    /// <summary>
    /// Determines if a field update results need to delete or recreate fields.
    /// </summary>
    /// <returns>True if the fields update results required to delete or recreate fields, false otherwise.</returns>
    public bool ShouldDeleteOrRecreateFields()
    {
      // Any non-empty list of the three triggers a delete-or-recreate; MappingRules is not
      // considered.
      return HasFieldsToDelete() || HasFieldsToRecreate() || HasMappingsToRemove();
    }

    /// <summary>
    /// Checks if fields to delete have been assigned.
    /// </summary>
    /// <returns>True if there are fields to delete, False otherwise.</returns>
    private bool HasFieldsToDelete()
    {
      // The setters are public and can assign null, so each check treats null the same as an empty
      // list.
      return FieldsToDelete != null && FieldsToDelete.Any();
    }

    /// <summary>
    /// Checks if fields to recreate have been assigned.
    /// </summary>
    /// <returns>True if there are fields to recreate, False otherwise.</returns>
    private bool HasFieldsToRecreate()
    {
      return FieldsToRecreate != null && FieldsToRecreate.Any();
    }

    /// <summary>
    /// Checks if mappings to remove have been assigned.
    /// </summary>
    /// <returns>True if there are mappings to remove, False otherwise.</returns>
    private bool HasMappingsToRemove()
    {
      return MappingsToRemove != null && MappingsToRemove.Any();
    }
  }
}
