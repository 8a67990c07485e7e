/*
 * Backs an omnibox result list rendering. It reads rendering parameters for the header title, the
 * result count and the element id. It also builds a filter expression from the rendering's filter
 * rules, using the search index found for the bound item. The Sitecore helper and the expression
 * builder factory come from the configuration constructor or are created in InitializeHelpers, so
 * the properties that use them must be read only after one of those has run. The obsolete ordering
 * index passes the page's renderings and this model's Id to a newly built suggestions resolver.
 */
namespace Aldevel.UI.Mvc.Models
{
  using Aldevel.Framework.CNL;
  using Aldevel.Framework.Templates;
  using Aldevel.Framework.Utils.Rest;
  using Aldevel.Framework.Renderings;
  using Aldevel.SearchProvider.ContentSearch;
  using Aldevel.UI.Expressions;
  using Aldevel.UI.Helpers;
  using Aldevel.UI.Mvc.Models.Resolvers;
  using Sitecore.ContentSearch;
  using Sitecore.ContentSearch.Security;
  using System;
  using System.Collections.Generic;
  using System.Linq;

  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class OmniboxResultListModel : BaseModel, IOmniboxResultListModel
  {
    private const string DEFAULT_HEADER_TITLE = "Suggested Results";

    #region Properties

    [Obsolete("This property is no longer used and will be removed in a later release.")]
    protected IOmniboxSuggestionsProviderPropertiesResolver OmniboxSuggestionsProviderPropertiesResolver
    {
      get
      {
        // A new resolver, wrapping a new inheritance resolver, is built on every read; nothing is
        // cached between reads.
        return new OmniboxSuggestionsProviderPropertiesResolver(new RenderingInheritanceResolver(this.SitecoreContext, new TemplateManagerWrapper()));
      }
    }

    protected ISitecoreHelper SitecoreHelper { get; private set; }
    protected IExpressionBuilderFactory ExpressionBuilderFactory { get; private set; }

    public string AdditionalExpression
    {
      get
      {
        // The index is looked up from the bound item on every read. When none is found, no search
        // context is created and the property returns an empty string.
        ISearchIndex index = this.SitecoreHelper.GetSearchIndex(this.BoundRendering.Item.ToIndexable());
        IProviderSearchContext searchContext = index != null ? index.CreateSearchContext(SearchSecurityOptions.DisableSecurityCheck) : null;
        string filterExpression = string.Empty;

        if (searchContext != null)
        {
          // The context is disposed as soon as the expression string is built, so no search
          // context outlives the property read.
          using (searchContext)
          {
            // Only the rendering's filter rules feed this expression; unlike the search model, no
            // bucket or media template exclusions are added here.
            filterExpression = this.ExpressionBuilderFactory.CreateFilterExpressionBuilder(searchContext, this.RulesHelper)
                                                            .AddFilterRules(this.FilterRules)
                                                            .BuildExpression();
          }
        }

        return filterExpression;
      }
    }

    public string HeaderTitle
    {
      get
      {
        string htmlOmniboxHeader = this.ParametersHelper.GetStringParam("OmniboxResultListHeaderTitle");

        if (!string.IsNullOrEmpty(htmlOmniboxHeader))
        {
          return htmlOmniboxHeader;
        }

        return DEFAULT_HEADER_TITLE;
      }
    }

    public int NumberOfResults
    {
      get
      {
        var currentValue = this.ParametersHelper.GetIntParam("OmniboxResultListNumberOfResults");

        // Zero or negative parameter values are raised to one, so 0 gives 1, -3 gives 1 and 5
        // stays 5.
        return Math.Max(1, currentValue);
      }
    }

    public override string Id
    {
      get
      {
        string uniqueId = this.ParametersHelper.GetStringParam("OmniboxResultListUniqueId");

        // An explicit unique id parameter wins; an empty or missing one falls back to the
        // rendering's own unique id.
        if (string.IsNullOrEmpty(uniqueId))
        {
          uniqueId = this.BoundRendering.RenderingUniqueId;
        }

        return uniqueId;
      }
    }

    [Obsolete("This property is now computed client-side.")]
    public int OmniboxDataRowOrderingIndex
    {
      get
      {
        // A null rendering list becomes an empty sequence, so the resolver always receives
        // something it can enumerate.
        IEnumerable<IRenderingReference> renderings = this.SitecoreHelper.GetPageRenderings() ??
                                                        Enumerable.Empty<IRenderingReference>();

        return this.OmniboxSuggestionsProviderPropertiesResolver.ComputeOmniboxDataRowOrderingIndex(renderings, this.Id);
      }
    }

    #endregion

    #region Constructors

    public OmniboxResultListModel()
    {
    }

    public OmniboxResultListModel(OmniboxResultListModelConfiguration p_OmniboxResultListModelConfiguration)
            : base(p_OmniboxResultListModelConfiguration)
    {
      Precondition.NotNull(p_OmniboxResultListModelConfiguration, () => p_OmniboxResultListModelConfiguration);

      this.SitecoreHelper = p_OmniboxResultListModelConfiguration.SitecoreHelper;
      this.ExpressionBuilderFactory = p_OmniboxResultListModelConfiguration.ExpressionBuilderFactory;
    }

    #endregion

    #region Other methods

    protected override void InitializeHelpers(IRendering p_Rendering)
    {
      base.InitializeHelpers(p_Rendering);
      this.SitecoreHelper = new SitecoreHelper(this.SitecoreContext, new AldevelIndexFetcher());
      this.ExpressionBuilderFactory = new ExpressionBuilderFactory();
    }
    #endregion
  }
}
