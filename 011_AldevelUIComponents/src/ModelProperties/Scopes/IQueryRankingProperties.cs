/*
 * Query ranking properties that are also readable and writable models, exposing a settable
 * sequence of boosting rules.
 */
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.SitecoreProperties;
using Aldevel.UI.Core.Rules;
using Sitecore.Rules;
using System.Collections.Generic;

namespace Aldevel.UI.Components.ModelProperties.Scopes
{
  public interface IQueryRankingProperties : IModelProperties, IReadableModel, IWritableModel
  {
    #region Properties

    IEnumerable<AldevelRule<RuleContext>> BoostingRules { get; set; }

    #endregion Properties
  }
}
