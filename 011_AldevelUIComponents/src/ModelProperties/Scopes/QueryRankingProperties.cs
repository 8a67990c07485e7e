/*
 * Holds the boosting rules of a scope. They are read through RulePropertyConverter under
 * DisableIfRuleEditorNotInLicenseModifier and passed to the search UI as a JSON value computed by
 * RankingScopeValueComputer.
 */
using Aldevel.UI.Components.Models;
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
  public class QueryRankingProperties : IQueryRankingProperties, IModelProperties, IReadableModel, IWritableModel
  {
    /// <summary>
    /// This uses the same sc-ranking-scope-node key that AutomaticBoostingProperties uses for its
    /// ranking state.
    /// </summary>
    [SitecoreProperty("BoostExpressionRules", PropertyConverter = typeof(RulePropertyConverter), PropertyModifier = typeof(DisableIfRuleEditorNotInLicenseModifier))]
    [SearchUiProperty(PropertyKey = "sc-ranking-scope-node", PropertyValueComputer = typeof(RankingScopeValueComputer), PropertySerializer = typeof(DictionaryAsJsonSerializer))]
    public IEnumerable<AldevelRule<RuleContext>> BoostingRules { get; set; }
  }
}
