/*
 * Holds the automatic boosting switch of a scope as an AutomaticBoostingState, read from the
 * EnableAutomaticBoosting field. For the search UI it is published under the sc-ranking-scope-node
 * key. AutomaticBoostingRankingValueComputer produces its value and DictionaryAsJsonSerializer
 * writes it as JSON.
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
using Aldevel.UI.Core.State;
using Sitecore.Rules;

namespace Aldevel.UI.Components.ModelProperties.Scopes
{
  public class AutomaticBoostingProperties : IModelProperties, IReadableModel, IWritableModel
  {
    [SitecoreProperty("EnableAutomaticBoosting", PropertyConverter = typeof(ObjectStateConverter<AutomaticBoostingState>))]
    [SearchUiProperty(PropertyKey = "sc-ranking-scope-node", PropertyValueComputer = typeof(AutomaticBoostingRankingValueComputer), PropertySerializer = typeof(DictionaryAsJsonSerializer))]
    public AutomaticBoostingState RankingState { get; set; }
  }
}
