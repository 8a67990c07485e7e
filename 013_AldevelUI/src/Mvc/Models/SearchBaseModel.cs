/*
 * Backs the main search rendering, and GetJavaScriptInitializationOptions passes the whole model
 * to an options writer. Most properties read a single rendering parameter or configuration value.
 * The rest combine them into boost and filter expressions, sort criteria, index names and search
 * results. Collaborators come from the configuration constructor or are rebuilt in
 * InitializeHelpers, and any property using them must be read after one of these has run. Some
 * values are cached per instance on first read: the search index through a Lazy, the search box
 * behavior state, the culture name and the search results. OnValidateModel runs a fixed chain of
 * checks that add warnings or errors to a shared report.
 */
namespace Aldevel.UI.Mvc.Models
{
  using Aldevel.Framework.CNL;
  using Aldevel.Framework.Log;
  using Aldevel.Framework.Pipelines;
  using Aldevel.Framework.Utils;
  using Aldevel.Framework.Utils.Rest;
  using Aldevel.Framework.Renderings;
  using Aldevel.SearchProvider.ContentSearch;
  using Aldevel.SearchProvider.Licensing;
  using Aldevel.UI.Analytics;
  using Aldevel.UI.Expressions;
  using Aldevel.UI.Helpers;
  using Aldevel.UI.Mvc.Models.Resolvers;
  using Aldevel.UI.State;
  using Aldevel.Analytics;
  using Sitecore.ContentSearch;
  using Sitecore.ContentSearch.Security;
  using Sitecore.ContentSearch.SearchTypes;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Reflection;
  using System.Text.RegularExpressions;

  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class SearchBaseModel : BaseModel, ISearchBaseModel
  {
    #region Constants

    /// <summary>
    /// Accepts digits only, or a percentage from 0% to 100%. For example, '40', '40%' and '100%'
    /// match, while '150%' and '40.5' do not. An empty string also matches, because the digit group
    /// may be empty.
    /// </summary>
    private const string NUMBER_OR_PERCENTAGE_REGEX = "^([0-9]*)$|^(?:100%|[1-9]?[0-9]%)$";
    /// <summary>
    /// Compared case-insensitively with the error code in the body of a failed HTTP response raised
    /// while creating a search context.
    /// </summary>
    private const string ACCESS_DENIED_MESSAGE = "ACCESS_DENIED";

    #endregion

    #region Fields

    /// <summary>
    /// Filled by GetQueryboxBehaviorState; it stays null, and the parameter is read again on later
    /// calls, while the parameter yields nothing.
    /// </summary>
    private SearchBoxBehaviorState m_SearchBoxSuggestionsBehavior;
    private ISortCriteriaResolver m_SortCriteriaResolver;
    private IDefaultSortResolver m_DefaultSortResolver;
    /// <summary>
    /// Cache behind SearchResults; the setter can preset it so that the results helper is never
    /// called.
    /// </summary>
    private IEnumerable<SearchResultItem> m_SearchResultItems;
    /// <summary>
    /// Both constructors create this with CreateIndex, so the index lookup is deferred until the
    /// first read of Index and then reused by this instance.
    /// </summary>
    private readonly Lazy<ISearchIndex> m_Index;
    private ITrackerFacade m_TrackerFacade;
    private IUiPropertiesHelper m_UiPropertiesHelper;
    private string m_CultureName;

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    #endregion

    #region Properties

    protected ISearchIndex Index
    {
      get { return m_Index.Value; }
    }

    protected ISitecoreHelper SitecoreHelper { get; set; }

    protected IJavaScriptWriter<ISearchBaseModel> InitializationOptionsWriter { get; set; }

    protected IExpressionBuilderFactory ExpressionBuilderFactory { get; set; }
    
    public ISearchResultsHelper SearchResultsHelper { get; private set; }

    public bool EnableOmnibox
    {
      get
      {
        return this.GetQueryboxBehaviorState().IsCurrentState(SearchBoxBehaviorState.Behavior.OmniboxEnabled);
      }
    }

    public IDictionary<string, string> AnalyticsCustomMetadata
    {
      get
      {
        // The dictionary returned by the parameter helper is changed in place and then returned.
        IDictionary<string, string> customMetadata = this.ParametersHelper.GetListNamesValuesParam("AldevelUsageAnalyticsCustomMetadata");
        string siteName = this.GetAnalyticsCurrentSiteName();

        // Both casings of the site name key are sent; they replace any value the custom metadata
        // already holds for either one.
        customMetadata["sitename"] = siteName;
        customMetadata["siteName"] = siteName;
        customMetadata["pageFullPath"] = this.GetAnalyticsCurrentPageFullPath();

        return customMetadata;
      }
    }

    public bool AutoFocus
    {
      get
      {
        return this.ParametersHelper.GetBoolParam("AutoFocus");
      }
    }

    public string BoostExpressions
    {
      get
      {
        var boostExpressions = "";

        // Without an index, no builder is created and the property yields an empty string.
        if (this.Index != null)
        {
          IBoostExpressionBuilder boostExpressionBuilder = this.ExpressionBuilderFactory.CreateBoostExpressionBuilder(this.Index, this.RulesHelper, this.SitecoreHelper);

          // Automatic boosting is added before the boosting rules when it is licensed and enabled.
          // This reads the same parameter that EnableAutomaticBoosting has already checked.
          if (this.EnableAutomaticBoosting)
          {
            var automaticBoostingParam = this.ParametersHelper.GetObjectParam<AutomaticBoostingState>("EnableAutomaticBoosting");
            boostExpressionBuilder.AddAutomaticBoosting(automaticBoostingParam, this.m_TrackerFacade);
          }

          boostExpressions = boostExpressionBuilder.AddBoostingRules(this.BoostingRules).BuildExpression();
        }

        return boostExpressions;
      }
    }

    public string CultureName
    {
      get
      {
        // The supported culture name is computed once and kept; a null result is computed again on
        // the next read.
        return m_CultureName ?? (m_CultureName = m_UiPropertiesHelper.GetAldevelUiSupportedCultureName());
      }
    }

    /// <summary>
    /// Generates the default sort criteria
    /// </summary>
    public string DefaultSortCriteriaNoSpace
    {
      get
      {
        // Every space is removed, so a criteria string such as 'date descending' would become
        // 'datedescending'.
        return this.m_SortCriteriaResolver.BuildSortCriteria().Replace(" ", "");
      }
    }

    /// <summary>
    /// Generates the default sort criteria and replaces the 'field' sort type with the default sort field
    /// </summary>
    /// <remarks>This property also makes sure that all characters are lowercase.</remarks>
    public string DefaultSortCriteriaLowercase
    {
      get
      {
        // Each occurrence of the SortType.Field name is replaced with the resolved default sort
        // field, and the result is then lowercased. For example, 'Field Ascending' with a default
        // field of '@Title' would become '@title ascending'.
        return this.m_SortCriteriaResolver.BuildSortCriteria().Replace(SortType.Field.ToString(), this.DefaultSortField).ToLowerInvariant();
      }
    }

    public string DefaultSortType
    {
      get
      {
        return this.ParametersHelper.GetStringParam("DefaultSortType");
      }
    }

    public string DefaultSortDirection
    {
      get
      {
        return this.ParametersHelper.GetStringParam("DefaultSortDirection");
      }
    }

    public string DefaultSortField
    {
      get
      {
        string defaultField = this.ParametersHelper.GetStringParam("DefaultSortField");

        // The raw parameter, possibly empty, is passed to the resolver together with the context.
        // The resolver's answer is the field DefaultSortCriteriaLowercase substitutes.
        return this.m_DefaultSortResolver.GetDefaultSortField(defaultField, this.SitecoreContext);
      }
    }

    /// <summary>
    /// Determines if the Aldevel search should be performed and apply automatic boosting expressions.
    /// </summary>
    public bool EnableAutomaticBoosting
    {
      get
      {
        bool enableAutomaticBoosting = false;

        // Requires both the DynamicRanking license feature and a non-null parameter whose Enabled
        // flag is set; if either is missing, the result is false.
        if (LicenseManager.IsFeatureEnabled(LicenseFeature.DynamicRanking))
        {
          var automaticBoostingParam = this.ParametersHelper.GetObjectParam<AutomaticBoostingState>("EnableAutomaticBoosting");
          enableAutomaticBoosting = automaticBoostingParam != null && automaticBoostingParam.Enabled;
        }

        return enableAutomaticBoosting;
      }
    }

    public bool EnableClientSideLogging
    {
      get
      {
        return this.ParametersHelper.GetBoolParam("EnableClientSideLogging");
      }
    }

    public bool EnableLowercaseOperators
    {
      get
      {
        return this.ParametersHelper.GetBoolParam("EnableLowercaseOperators");
      }
    }

    public bool EnablePartialMatch
    {
      get
      {
        return this.ParametersHelper.GetBoolParam("EnablePartialMatch");
      }
    }

    public bool EnableQuestionMarks
    {
      get
      {
        return this.ParametersHelper.GetBoolParam("EnableQuestionMarks");
      }
    }

    public bool EnableWildcards
    {
      get
      {
        return this.ParametersHelper.GetBoolParam("EnableWildcards");
      }
    }

    public IEnumerable<string> ExternalContentCollections
    {
      get
      {
        IEnumerable<string> collections = Enumerable.Empty<string>();

        // Without the ThirdPartyContent license feature or a parameter value, an empty sequence is
        // returned.
        if (LicenseManager.IsFeatureEnabled(LicenseFeature.ThirdPartyContent))
        {
          var multiListState = this.ParametersHelper.GetObjectParam<CheckboxMultilistState>("ExternalContentCollections");

          if (multiListState != null)
          {
            // Selected collections are returned only when the platform is not the cloud platform.
            // On the cloud platform they are dropped, and a warning is logged only when some were
            // actually selected.
            if (!this.Configuration.IsAldevelCloudPlatform)
            {
              collections = multiListState.SelectedItems;
            }
            else if (multiListState.SelectedItems.Count > 0)
            {
              s_Logger.Warn("Some external collections are set in the Aldevel Search component parameters. They will be ignored since a Aldevel Cloud index is being queried.");
            }
          }
        }

        return collections;
      }
    }

    public IEnumerable<string> ExternalContentSources
    {
      get
      {
        // Same license gate as the collections, but sources get no platform check.
        if (!LicenseManager.IsFeatureEnabled(LicenseFeature.ThirdPartyContent))
        {
          return Enumerable.Empty<string>();
        }

        return this.ParametersHelper.GetEnumerableParam("ExternalContentSources");
      }
    }

    public bool FilterCulture
    {
      get
      {
        return this.ParametersHelper.GetBoolParam("FilterCulture");
      }
    }

    public string FilterExpression
    {
      get
      {
        // Looks the index up again instead of using the cached Index property; a missing index
        // leaves the expression empty.
        ISearchIndex index = this.SitecoreHelper.GetSearchIndex(this.BoundRendering.Item.ToIndexable());
        IProviderSearchContext searchContext = index != null ? index.CreateSearchContext(SearchSecurityOptions.DisableSecurityCheck) : null;
        string filterExpression = string.Empty;

        if (searchContext != null)
        using (searchContext)
        {
          IFilterExpressionBuilder filterExpressionBuilder = this.ExpressionBuilderFactory.CreateFilterExpressionBuilder(searchContext, this.RulesHelper);
          var templateIdFieldName = this.ToAldevelFieldName("templateid");

          // Filter rules go in first, then the optional exclusions, each keyed on the Aldevel name
          // of the templateid field.
          filterExpressionBuilder = filterExpressionBuilder.AddFilterRules(this.FilterRules);

          // Bucket and media folder templates are excluded unless the matching include parameter
          // is true. With both flags false, both exclusions are added.
          if (!this.IncludeBucketFoldersInResults)
          {
            filterExpressionBuilder = filterExpressionBuilder.ExcludeBucketTemplate(templateIdFieldName);
          }

          if (!this.IncludeMediaFoldersInResults)
          {
            filterExpressionBuilder = filterExpressionBuilder.ExcludeMediaTemplate(templateIdFieldName);
          }

          filterExpression = filterExpressionBuilder.BuildExpression();
        }

        return filterExpression;
      }
    }

    public bool IncludeBucketFoldersInResults
    {
      get
      {
        return this.ParametersHelper.GetBoolParam("IncludeBucketFoldersInResults");
      }
    }

    public bool IncludeMediaFoldersInResults
    {
      get
      {
        return this.ParametersHelper.GetBoolParam("IncludeMediaFoldersInResults");
      }
    }

    public string IndexSourceName
    {
      get
      {
        ISearchIndex index = this.SitecoreHelper.GetSearchIndex(this.BoundRendering.Item.ToIndexable());
        
        // The source name is built from an index looked up on each read, not from the cached Index
        // property.
        return this.SitecoreHelper.GetIndexNamesBuilder(index).BuildSourceName();
      }
    }

    public bool IsSearchAsYouTypeEnabled
    {
      get
      {
        return this.GetQueryboxBehaviorState().IsCurrentState(SearchBoxBehaviorState.Behavior.SearchAsYouTypeEnabled);
      }
    }

    public string LanguageName
    {
      get
      {
        return this.SitecoreContext.GetLanguageName();
      }
    }

    public int MaximumAge
    {
      get
      {
        // The configured TimeSpan is sent as whole milliseconds, so 30 seconds becomes 30000 and
        // 1.5 ms becomes 1, because the cast truncates the fraction.
        return (int)this.Configuration.QueryConfiguration.MaximumAge.TotalMilliseconds;
      }
    }

    public bool IsMaximumAgeSet
    {
      get
      {
        return this.Configuration.QueryConfiguration.IsMaximumAgeSet;
      }
    }

    public int OmniboxTimeout
    {
      get
      {
        return this.GetQueryboxBehaviorState().OmniboxTimeout;
      }
    }

    public bool OmniboxEnableQuerySyntax
    {
      get
      {
        // True when any of the three syntax addons is on; ValidateOmniboxAddons warns when this
        // holds while the omnibox is off.
        return this.OmniboxEnableFieldAddon || this.OmniboxEnableSimpleFieldAddon || this.OmniboxEnableQueryExtensionAddon;
      }
    }

    public bool OmniboxEnableFieldAddon
    {
      get
      {
        return this.ParametersHelper.GetBoolParam("OmniboxEnableFieldAddon");
      }
    }

    public bool OmniboxEnableSimpleFieldAddon
    {
      get
      {
        return this.ParametersHelper.GetBoolParam("OmniboxEnableSimpleFieldAddon");
      }
    }

    [Obsolete("The 'Analytics Top Query Suggestions' feature is obsolete.")]
    public bool OmniboxEnableTopQueryAddon
    {
      get
      {
        // Requires both the omnibox behavior and this addon flag from the same cached behavior
        // state.
        return this.EnableOmnibox && this.GetQueryboxBehaviorState().OmniboxEnableTopQueryAddon;
      }
    }

    [Obsolete("Use \"OmniboxEnableMLQuerySuggestAddon\" instead.")]
    public bool OmniboxEnableRevealQuerySuggestAddon
    {
      get
      {
        // Forwards to the ML property, so both names always return the same value.
        return OmniboxEnableMLQuerySuggestAddon;
      }
    }

    public bool OmniboxEnableMLQuerySuggestAddon
    {
      get
      {
        return this.EnableOmnibox && this.GetQueryboxBehaviorState().OmniboxEnableMLQuerySuggestAddon;
      }
    }

    public bool OmniboxEnableQueryExtensionAddon
    {
      get
      {
        return this.ParametersHelper.GetBoolParam("OmniboxEnableQueryExtensionAddon");
      }
    }

    public int PartialMatchKeywords
    {
      get
      {
        return this.ParametersHelper.GetIntParam("PartialMatchKeywords");
      }
    }

    public string PartialMatchThreshold
    {
      get
      {
        return this.ParametersHelper.GetStringParam("PartialMatchThreshold");
      }
    }

    public string QueryPipelineName
    {
      get
      {
        var currentPipelineName = this.ParametersHelper.GetStringParam("QueryPipelineName");
        if (string.IsNullOrEmpty(currentPipelineName))
        {
          // An empty parameter falls back to the pipeline name from the query configuration.
          currentPipelineName = this.Configuration.QueryConfiguration.QueryPipelineName;
        }

        return currentPipelineName;
      }
    }

    public bool UseCustomQueryPipeline
    {
      get
      {
        // True when either the parameter or the configured fallback is non-empty.
        return !string.IsNullOrEmpty(this.QueryPipelineName);
      }
    }

    public int ResultsPerPage
    {
      get
      {
        return this.ParametersHelper.GetIntParam("ResultsPerPage");
      }
    }

    public string RestUri
    {
      get
      {
        return this.ParametersHelper.GetStringParam("RestUri");
      }
    }

    public int SearchboxSuggestionsDelay
    {
      get
      {
        return GetQueryboxBehaviorState().SearchBoxSuggestionsDelay;
      }
    }

    public string SearchboxPlaceholderText
    {
      get
      {
        return this.ParametersHelper.GetStringParam("SearchBoxPlaceholderText");
      }
    }

    public IEnumerable<SearchResultItem> SearchResults
    {
      get
      {
        // Results are fetched through the helper, which receives this model, on the first read and
        // then kept. Assigning null makes the next read fetch them again.
        return m_SearchResultItems ?? (m_SearchResultItems = this.SearchResultsHelper.GetSearchResults(this));
      }
      set
      {
        m_SearchResultItems = value;
      }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Only the lazy index is set here; every other collaborator stays null until InitializeHelpers
    /// assigns it.
    /// </summary>
    public SearchBaseModel()
    {
      this.m_Index = new Lazy<ISearchIndex>(CreateIndex);
    }

    public SearchBaseModel(SearchBaseModelConfiguration p_SearchBaseModelConfiguration)
      : base(p_SearchBaseModelConfiguration.BaseModelConfiguration)
    {
      Precondition.NotNull(p_SearchBaseModelConfiguration, () => p_SearchBaseModelConfiguration);

      this.SitecoreHelper = p_SearchBaseModelConfiguration.SitecoreHelper;
      this.ExpressionBuilderFactory = p_SearchBaseModelConfiguration.ExpressionBuilderFactory;
      this.InitializationOptionsWriter = p_SearchBaseModelConfiguration.InitializationOptionsWriter;
      this.m_UiPropertiesHelper = p_SearchBaseModelConfiguration.UiPropertiesHelper;
      this.m_TrackerFacade = p_SearchBaseModelConfiguration.Tracker;
      this.m_DefaultSortResolver = new DefaultSortResolver(this);
      // The sort criteria resolver takes its localized string fetcher from the same base
      // configuration that was passed to the base class.
      this.m_SortCriteriaResolver = new SortCriteriaResolver(this, p_SearchBaseModelConfiguration.BaseModelConfiguration.LocalizedStringFetcher);
      this.SearchResultsHelper = p_SearchBaseModelConfiguration.SearchResultsHelper;
      // Both sort resolvers above receive this instance, so they read its current properties when
      // they are called.
      this.m_Index = new Lazy<ISearchIndex>(CreateIndex);
    }

    #endregion

    #region Other methods

    /// <summary>
    /// Creates the javascript initialization options
    /// </summary>
    /// <returns>Returns the javascript needed to call the "Aldevel.SearchInterface.init()" method</returns>
    public string GetJavaScriptInitializationOptions()
    {
      // The writer receives the model itself, so the output reflects every property it reads at
      // call time, including any values already cached.
      return this.InitializationOptionsWriter.GetJavaScriptObject(this);
    }

    protected override void OnValidateModel(ErrorReport p_ErrorReport)
    {
      base.OnValidateModel(p_ErrorReport);

      // Sort validation runs after the base checks, followed by the omnibox, partial match and
      // search context checks. All of them add to the same report.
      this.m_SortCriteriaResolver.ValidateSort(p_ErrorReport);
      this.ValidateOmniboxAddons(p_ErrorReport);
      this.ValidatePartialMatchThreshold(p_ErrorReport);
      this.ValidateCanCreateSearchContext(p_ErrorReport);
    }

    protected override void InitializeHelpers(IRendering p_Rendering)
    {
      base.InitializeHelpers(p_Rendering);
      // The Sitecore helper is created before the search results helper, which receives it as an
      // argument.
      this.SitecoreHelper = new SitecoreHelper(this.SitecoreContext, new AldevelIndexFetcher());
      this.ExpressionBuilderFactory = new ExpressionBuilderFactory();
      this.InitializationOptionsWriter = new SearchBaseModelOptionsWriter(base.FieldHelper, base.SitecoreContext);
      this.m_UiPropertiesHelper = new UiPropertiesHelper(this.SitecoreContext, new FileUtilWrapper(), new DirectoryWrapper());
      // A new tracker facade wraps the current tracker, the context and a pipeline runner; this
      // class uses it only for automatic boosting.
      this.m_TrackerFacade = new TrackerFacade(TrackerProvider.GetTracker(), this.SitecoreContext, new PipelineRunnerHandler(new Aldevel.Framework.Pipelines.PipelineRunner()));
      // The resolvers are rebuilt here as well, again around this instance, with the default
      // localized string fetcher.
      this.m_DefaultSortResolver = new DefaultSortResolver(this);
      this.m_SortCriteriaResolver = new SortCriteriaResolver(this, LocalizedStringFetcherFactory.GetDefault());
      this.SearchResultsHelper = new SearchResultsHelper(this.FieldHelper, this.SitecoreContext, this.SitecoreHelper, this.BoundRendering);
    }

    private void ValidateOmniboxAddons(ErrorReport p_ErrorReport)
    {
      if (!this.EnableOmnibox && this.OmniboxEnableQuerySyntax)
        p_ErrorReport.AddWarning(this.Labels["Query suggestions must be enabled to use Advanced Omnibox Options."]);
    }

    private void ValidatePartialMatchThreshold(ErrorReport p_ErrorReport)
    {
      // The threshold is checked only when partial match is enabled, and a mismatch adds a
      // warning, not an error.
      if (this.EnablePartialMatch && !Regex.IsMatch(this.PartialMatchThreshold, NUMBER_OR_PERCENTAGE_REGEX, RegexOptions.Compiled))
        p_ErrorReport.AddWarning(this.Labels["Partial match threshold must be either a number or a percentage."]);
    }

    private void ValidateCanCreateSearchContext(ErrorReport p_ErrorReport)
    {
      try
      {
        // The created context is disposed at once; this call only proves one can be created.
        using (Index.CreateSearchContext(SearchSecurityOptions.DisableSecurityCheck)) { }
      }
      catch (HttpClientException exception)
      {
        // Only an access-denied error code becomes a report error. Any other HTTP failure is
        // rethrown and leaves validation, because the general catch below does not handle
        // exceptions thrown from a sibling catch.
        if (exception.GetResponseBodyObject().ErrorCode.EqualsIgnoreCase(ACCESS_DENIED_MESSAGE))
        {
          p_ErrorReport.AddError(this.Labels["You have no access to the current organization. Make sure the organization exists or see the diagnostic page for more info."]);
        }
        else
        {
          throw;
        }

      }
      catch (Exception)
      {
        // Any other failure becomes a generic report error. This includes an exception from the
        // lazy index lookup, or the one thrown when the index is null.
        p_ErrorReport.AddError(this.Labels["Unable to create the search context. Please check diagnostic page for more info."]);
      }
    }

    private SearchBoxBehaviorState GetQueryboxBehaviorState()
    {
      // The parameter is parsed only until it yields a value; after that, every caller shares the
      // same state object.
      if (this.m_SearchBoxSuggestionsBehavior == null)
      {
        this.m_SearchBoxSuggestionsBehavior = this.ParametersHelper.GetObjectParam<SearchBoxBehaviorState>("SearchBoxBehavior");
      }

      return this.m_SearchBoxSuggestionsBehavior;
    }

    private ISearchIndex CreateIndex()
    {
      // Reads SitecoreHelper and the bound rendering, so the first read of Index must come after
      // the configuration constructor or InitializeHelpers has set them.
      return this.SitecoreHelper.GetSearchIndex(this.BoundRendering.Item.ToIndexable());
    }

    #endregion
  }
}
