/*
 * Creates the boost and filter expression builders after checking that each argument is non-null
 * with Precondition.NotNull. The boost builder receives the search index and opens its own search
 * context from it. The filter builder is handed an existing search context instead.
 */
using System;
using Aldevel.Framework.CNL;
using Aldevel.UI.Analytics;
using Aldevel.UI.Helpers;
using Sitecore.ContentSearch;

namespace Aldevel.UI.Expressions
{
  [Obsolete(message: "This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class ExpressionBuilderFactory : IExpressionBuilderFactory
  {
    public IBoostExpressionBuilder CreateBoostExpressionBuilder(ISearchIndex p_SearchIndex, IRulesHelper p_RulesHelper, ISitecoreHelper p_SitecoreHelper)
    {
      Precondition.NotNull(p_SearchIndex, () => p_SearchIndex);
      Precondition.NotNull(p_RulesHelper, () => p_RulesHelper);
      Precondition.NotNull(p_SitecoreHelper, () => p_SitecoreHelper);
      
      return new BoostExpressionBuilder(p_SearchIndex, p_RulesHelper, p_SitecoreHelper);
    }

    public IFilterExpressionBuilder CreateFilterExpressionBuilder(IProviderSearchContext p_SearchContext, IRulesHelper p_RulesHelper)
    {
      Precondition.NotNull(p_SearchContext, () => p_SearchContext);
      Precondition.NotNull(p_RulesHelper, () => p_RulesHelper);

      return new FilterExpressionBuilder(p_SearchContext, p_RulesHelper);
    }
  }
}
