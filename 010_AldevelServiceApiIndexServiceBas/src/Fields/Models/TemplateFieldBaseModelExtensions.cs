/*
 * Maps a field configuration into the template field model the API uses. It copies the names, the
 * type and the option flags, and attaches the given index names and the included and mandatory
 * flags.
 */
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Fields.Config;

namespace Aldevel.Service.Api.IndexServiceBase.Fields.Models
{
  internal static class TemplateFieldBaseModelExtensions
  {
    /// <summary>
    /// Mandatory is false unless given. Type is the FieldType enum name from ToString, and Indexes
    /// holds the array reference that was passed in.
    /// </summary>
    internal static TemplateFieldBaseModel ToTemplateFieldBaseModel(this FieldConfig p_FieldConfig, string[] p_Indexes,
      bool p_Included, bool p_Mandatory = false)
    {
      // Some flags change names: IsMultiValue becomes IsMultiValueFacet, and
      // IncludeForFieldQueries becomes IncludeInQuery.
      TemplateFieldBaseModel returnValue = new TemplateFieldBaseModel
      {
        Name = p_FieldConfig.SitecoreFieldName,
        TranslatedName = p_FieldConfig.AldevelFieldName,
        Type = p_FieldConfig.FieldType.ToString(),
        Indexes = p_Indexes,
        Included = p_Included,
        Mandatory = p_Mandatory,
        Options = new TemplateFieldOptionsBaseModel
        {
          IsSourceSpecific = p_FieldConfig.IsSourceSpecific,
          IsFacet = p_FieldConfig.IsFacet,
          IsMultiValueFacet = p_FieldConfig.IsMultiValue,
          IsSortable = p_FieldConfig.IsSortable,
          IncludeInQuery = p_FieldConfig.IncludeForFieldQueries,
          IncludeInResults = p_FieldConfig.IncludeInResults, 
          IncludeForFreeTextSearch = p_FieldConfig.IncludeForFreeTextSearch,
          UseCacheForComputedFacet = p_FieldConfig.UseCacheForComputedFacet,
          UseCacheForNestedQuery = p_FieldConfig.UseCacheForNestedQuery,
          UseCacheForNumericQuery = p_FieldConfig.UseCacheForNumericQuery,
          UseCacheForSort = p_FieldConfig.UseCacheForSort,
          UseForRanking = p_FieldConfig.UseForRanking,
          UseStemming = p_FieldConfig.UseStemming
        }
      };
      return returnValue;
    }
  }
}
