/*
 * Shared read contract for search renderings, combining the base, sort and external-content model
 * contracts. It exposes query settings such as boosting and filter rules and expressions, culture
 * and language filtering, partial match and wildcards, along with omnibox addon switches, index
 * and endpoint details, and paging. SearchResults is the only member with a setter, so outside
 * code can assign results to the model. GetJavaScriptInitializationOptions gathers the options
 * into one serialized object for client-side initialization.
 */
using System;
using System.Collections.Generic;
using Aldevel.UI.Helpers;
using Aldevel.UI.Rules;
using Sitecore.ContentSearch.SearchTypes;
using Sitecore.Rules;

namespace Aldevel.UI.Mvc.Models
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface ISearchBaseModel : IBaseModel, IBaseSortModel, IExternalContentModel
  {

    bool EnableOmnibox { get; }

    IDictionary<string, string> AnalyticsCustomMetadata { get; }

    bool AutoFocus { get; }

    /// <summary>
    /// Boosting and filter rules share the AldevelRule type over the Sitecore RuleContext.
    /// </summary>
    IEnumerable<AldevelRule<RuleContext>> BoostingRules { get; }

    string BoostExpressions { get; }

    string CultureName { get; }    

    string DefaultSortCriteriaNoSpace { get; }

    string DefaultSortCriteriaLowercase { get; }

    bool EnableAutomaticBoosting { get; }

    bool EnableClientSideLogging { get; }

    bool EnableLowercaseOperators { get; }
    
    bool EnablePartialMatch { get; }
    
    bool EnableQuestionMarks { get; }
    
    bool EnableWildcards { get; }

    bool FilterCulture { get; }

    IEnumerable<AldevelRule<RuleContext>> FilterRules { get; }    

    string FilterExpression { get; }

    bool IncludeBucketFoldersInResults { get; }

    bool IncludeMediaFoldersInResults { get; }

    string IndexSourceName { get; }

    bool IsSearchAsYouTypeEnabled { get; }

    string LanguageName { get; }

    /// <summary>
    /// An int cannot be null, so IsMaximumAgeSet is the separate flag to read before trusting
    /// MaximumAge.
    /// </summary>
    int MaximumAge { get; }

    bool IsMaximumAgeSet { get; }

    int OmniboxTimeout { get; }

    bool OmniboxEnableQuerySyntax { get; }

    bool OmniboxEnableFieldAddon { get; }

    bool OmniboxEnableSimpleFieldAddon { get; }

    [Obsolete("The 'Analytics Top Query Suggestions' feature is obsolete.")]
    bool OmniboxEnableTopQueryAddon { get; }

    [Obsolete("Use \"OmniboxEnableMLQuerySuggestAddon\" instead.")]
    bool OmniboxEnableRevealQuerySuggestAddon { get; }

    bool OmniboxEnableMLQuerySuggestAddon { get; }

    bool OmniboxEnableQueryExtensionAddon { get; }
    
    int PartialMatchKeywords { get; }
    
    /// <summary>
    /// PartialMatchThreshold is typed as a string, unlike the int PartialMatchKeywords, so any
    /// parsing of it is up to the consumer.
    /// </summary>
    string PartialMatchThreshold { get; }

    string QueryPipelineName { get; }

    bool UseCustomQueryPipeline { get; }

    int ResultsPerPage { get; }
    
    string RestUri { get; }

    string SearchboxPlaceholderText { get; }
    
    int SearchboxSuggestionsDelay { get; }    

    IEnumerable<SearchResultItem> SearchResults { get; set; }

    ISearchResultsHelper SearchResultsHelper { get; }

    /// <summary>
    /// Gets the JavaScript Initialization options.
    /// </summary>
    /// <returns>A serialized JavaScript object containing the options to use when initializing the search interface.</returns>
    string GetJavaScriptInitializationOptions();
  }
}
