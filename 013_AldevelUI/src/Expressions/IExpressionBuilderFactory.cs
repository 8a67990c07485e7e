/*
 * Obsolete factory for both expression builders. The boost builder takes a search index, rules
 * helper and Sitecore helper; the filter builder takes a provider search context and rules helper.
 */
using System;
using Aldevel.UI.Helpers;
using Sitecore.ContentSearch;

namespace Aldevel.UI.Expressions
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IExpressionBuilderFactory
  {
    IBoostExpressionBuilder CreateBoostExpressionBuilder(ISearchIndex p_SearchIndex, IRulesHelper p_RulesHelper, ISitecoreHelper p_SitecoreHelper);

    IFilterExpressionBuilder CreateFilterExpressionBuilder(IProviderSearchContext p_SearchContext, IRulesHelper p_RulesHelper);
  }
}
