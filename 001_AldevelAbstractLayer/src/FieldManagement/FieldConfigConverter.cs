/*
 * Maps field definitions between the admin service's FieldConfig and the framework's FieldConfig
 * in both directions, copying property by property. It also has list variants that convert each
 * element lazily. Field types cross over through a numeric enum cast. Converting toward the admin
 * service also stamps a caller-supplied field set name and a fixed Sitecore source type.
 * Converting back reads neither property, so a round trip loses both.
 */
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields.Config;

namespace Aldevel.AbstractLayer.FieldManagement {
  public class FieldConfigConverter {
    /// <summary>
    /// Every property is copied as is except FieldType, which goes through the enum cast. Names
    /// differ between the two models: MetaDataName becomes SitecoreFieldName, and the three Allow
    /// flags become IsFacet, IsMultiValue and IsSortable.
    /// </summary>
    public FieldConfig ConvertToFrameworkFieldConfig(AdminService.AdminService.FieldConfig p_AdminServiceFieldConfig) {
      Precondition.NotNull(p_AdminServiceFieldConfig, () => () => p_AdminServiceFieldConfig);

      return new FieldConfig {
        AldevelFieldName           = p_AdminServiceFieldConfig.FieldName,
        DateFormat               = p_AdminServiceFieldConfig.DateFormat,
        DefaultValue             = p_AdminServiceFieldConfig.DefaultValue,
        Description              = p_AdminServiceFieldConfig.Description,
        FieldType                = ConvertToFrameworkFieldType(p_AdminServiceFieldConfig.FieldType),
        IncludeForFieldQueries   = p_AdminServiceFieldConfig.IncludeForFieldQueries,
        IncludeForFreeTextSearch = p_AdminServiceFieldConfig.IncludeForFreeTextQueries,
        IncludeInResults         = p_AdminServiceFieldConfig.IncludeInResults,
        IsFacet                  = p_AdminServiceFieldConfig.AllowFacetedSearchOnThisField,
        IsMultiValue             = p_AdminServiceFieldConfig.AllowFacetedSearchOnAFieldContainingMultipleValues,
        IsSortable               = p_AdminServiceFieldConfig.AllowToSortQueryResultsByThisField,
        SitecoreFieldName        = p_AdminServiceFieldConfig.MetaDataName
      };
    }

    /// <summary>
    /// The field set name must be non-empty because it becomes FieldsSet on the result. SourceType
    /// is set to Sitecore whatever the input holds.
    /// </summary>
    public AdminService.AdminService.FieldConfig ConvertToIndexFieldConfig(string p_FieldSetName, FieldConfig p_FrameworkFieldConfig) {
      Precondition.NotEmpty(p_FieldSetName, () => () => p_FieldSetName);
      Precondition.NotNull(p_FrameworkFieldConfig, () => () => p_FrameworkFieldConfig);

      return new AdminService.AdminService.FieldConfig {
        AllowFacetedSearchOnAFieldContainingMultipleValues = p_FrameworkFieldConfig.IsMultiValue,
        AllowToSortQueryResultsByThisField                 = p_FrameworkFieldConfig.IsSortable,
        AllowFacetedSearchOnThisField                      = p_FrameworkFieldConfig.IsFacet,
        DateFormat                                         = p_FrameworkFieldConfig.DateFormat,
        DefaultValue                                       = p_FrameworkFieldConfig.DefaultValue,
        Description                                        = p_FrameworkFieldConfig.Description,
        FieldName                                          = p_FrameworkFieldConfig.AldevelFieldName,
        FieldsSet                                          = p_FieldSetName,
        FieldType                                          = ConvertToAdminServiceFieldType(p_FrameworkFieldConfig.FieldType),
        IncludeForFieldQueries                             = p_FrameworkFieldConfig.IncludeForFieldQueries,
        IncludeForFreeTextQueries                          = p_FrameworkFieldConfig.IncludeForFreeTextSearch,
        IncludeInResults                                   = p_FrameworkFieldConfig.IncludeInResults,
        MetaDataName                                       = p_FrameworkFieldConfig.SitecoreFieldName,
        SourceType                                         = AdminService.AdminService.FieldSourceType.Sitecore
      };
    }

    /// <summary>
    /// Because this is an iterator method, the null check and each conversion run only when the
    /// result is enumerated, not when the method is called. Enumerating twice builds a fresh set of
    /// objects again.
    /// </summary>
    public IEnumerable<FieldConfig> ConvertToFrameworkFieldConfigList(IEnumerable<AdminService.AdminService.FieldConfig> p_AdminServiceFieldConfigList) {
      Precondition.NotNull(p_AdminServiceFieldConfigList, () => () => p_AdminServiceFieldConfigList);

      foreach(AdminService.AdminService.FieldConfig l_AdminServiceFieldConfig in p_AdminServiceFieldConfigList) {
        yield return ConvertToFrameworkFieldConfig(l_AdminServiceFieldConfig);
      }
    }

    /// <summary>
    /// This has the same deferred behaviour as the list method above: both checks fire on first
    /// enumeration, and every element gets the same field set name.
    /// </summary>
    public IEnumerable<AdminService.AdminService.FieldConfig> ConvertToIndexFieldConfigList(string p_FieldSetName, IEnumerable<FieldConfig> p_FrameworkFieldConfigList) {
      Precondition.NotEmpty(p_FieldSetName, () => () => p_FieldSetName);
      Precondition.NotNull(p_FrameworkFieldConfigList, () => () => p_FrameworkFieldConfigList);

      foreach(FieldConfig l_FrameworkFieldConfig in p_FrameworkFieldConfigList) {
        yield return ConvertToIndexFieldConfig(p_FieldSetName, l_FrameworkFieldConfig);
      }
    }

    /// <summary>
    /// The cast goes by underlying numeric value, so it relies on both enums numbering their
    /// members alike. A value with no matching member passes through as an unnamed enum value
    /// instead of raising an error.
    /// </summary>
    private FieldType ConvertToFrameworkFieldType(AdminService.AdminService.FieldType p_AdminServiceFieldType) {
      return (FieldType)p_AdminServiceFieldType;
    }

    /// <summary>
    /// This is the reverse of the cast above, with the same reliance on matching numeric values.
    /// </summary>
    private AdminService.AdminService.FieldType ConvertToAdminServiceFieldType(FieldType p_FrameworkFieldType) {
      return (AdminService.AdminService.FieldType)p_FrameworkFieldType;
    }
  }
}
