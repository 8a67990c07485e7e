/*
 * Obsolete facet settings contract built on IBaseModel, so each facet also carries rendering,
 * analytics, validation and field translation members. It adds read-only options such as the
 * field, title, value counts, paging, search delay, collapse, more/less and facet search toggles,
 * and breadcrumb and omnibox inclusion. CSS helpers complete it.
 */
using System;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Renderings;
using Aldevel.UI.Caches;
using Aldevel.UI.Parameters;
using Sitecore.Mvc.Presentation;

namespace Aldevel.UI.Mvc.Models
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IBaseFacetModel : IBaseModel
  {
    string AllowedValues { get; }
    string ComputedField { get; }
    string ComputedFieldCaption { get; }
    string ComputedFieldFormat { get; }
    string ComputedFieldOperation { get; }
    bool EnableCollapse { get; }
    bool EnableFacetSearch { get; }
    bool EnableMoreLess { get; }
    bool EnableSettings { get; }
    bool EnableSettingsFacetState { get; }
    string Field { get; }
    string FieldCssClassName { get; }
    bool IncludeInBreadcrumb { get; }
    bool IncludeInOmnibox { get; }
    int MorePageSize { get; }
    int NumberOfValues { get; }
    int NumberOfValuesInBreadcrumb { get; }
    int NumberOfValuesInFacetSearch { get; }
    bool PreservePosition { get; }
    int SearchDelay { get; }
    /// <summary>
    /// Typed as the concrete ImageProperties, not the IImageProperties interface that
    /// IImagePropertiesFactory returns.
    /// </summary>
    ImageProperties IconProperties { get; }
    string Title { get; }

    string GetIconCss();
    string GetIdCssSelector(string p_Format);
  }
}
