/*
 * Holds the filter settings of a scope: rule expressions that narrow results, and two switches for
 * excluding bucket and media folders. The rules are read through RulePropertyConverter under
 * DisableIfRuleEditorNotInLicenseModifier. They reach the search UI under the sc-filter-scope-node
 * key, as a value computed by FilterScopeValueComputer and serialized as JSON.
 */
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.ModelProperties.ResultsList;
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Components.SitecoreProperties.PropertyConverters;
using Aldevel.UI.Components.SitecoreProperties.PropertyModifier;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.SearchUiProperties.PropertyValueComputer;
using Aldevel.UI.Components.SearchUiProperties.PropertySerializer;
using Aldevel.UI.Core.Rules;
using Sitecore.Rules;
using System.Collections.Generic;

namespace Aldevel.UI.Components.ModelProperties.Scopes
{
  public class QueryFilterProperties : IQueryFilterProperties, IModelProperties, IReadableModel, IWritableModel
  {
    [SitecoreProperty("FilterExpressionRules", PropertyConverter = typeof(RulePropertyConverter), PropertyModifier = typeof(DisableIfRuleEditorNotInLicenseModifier))]
    [SearchUiProperty(PropertyKey = "sc-filter-scope-node", PropertyValueComputer = typeof(FilterScopeValueComputer), PropertySerializer = typeof(DictionaryAsJsonSerializer))]
    public IEnumerable<AldevelRule<RuleContext>> FilterRules { get; set; }

    /// <summary>
    /// The two exclusion flags are plain bool values, read from Sitecore but not tagged for the
    /// search UI.
    /// </summary>
    [SitecoreProperty("ExcludeBucketFoldersInResults")]
    public bool ExcludeBucketFolders { get; set; }

    [SitecoreProperty("ExcludeMediaFoldersInResults")]
    public bool ExcludeMediaFolders { get; set; }
  }
}
