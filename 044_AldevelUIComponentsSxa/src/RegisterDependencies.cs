/*
 * Registers this assembly's search-page component types with Sitecore's dependency-injection
 * container. Sitecore calls Configure on the IServicesConfigurator while building its service
 * collection. Configure first adds a rendering converter, then adds pairs: a repository interface
 * mapped to its implementation, followed by the controller registered as its own concrete type.
 * All registrations are transient, so every resolution builds new objects and no repository
 * instance is shared between controllers or requests. Registration order does not affect
 * resolution here, because no service type is registered twice.
 */
namespace Aldevel.UI.Components.Sxa
{

  using Microsoft.Extensions.DependencyInjection;

  using Sitecore.DependencyInjection;

  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Controllers.Analytics;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Repositories.Analytics;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Controllers.Components;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Repositories.Components;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Controllers.Facets;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Repositories.Facets;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Controllers.PositionProviders;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Repositories.PositionProviders;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Controllers.Resources;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Repositories.Resources;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Controllers.ResultTemplates;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Repositories.ResultTemplates;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Controllers.ResultsList;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Repositories.ResultsList;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Controllers.Scopes;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Repositories.Scopes;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Controllers.SearchBoxComponents;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Repositories.SearchBoxComponents;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Controllers.SearchBoxes;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Repositories.SearchBoxes;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Controllers.SearchInterfaces;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Repositories.SearchInterfaces;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Controllers.Sections;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Repositories.Sections;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Controllers.SettingsButtonOptions;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Repositories.SettingsButtonOptions;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Controllers.Sorts;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Repositories.Sorts;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Controllers.Tabs;
  using Aldevel.UI.Components.Sxa.Areas.AldevelHiveSxa.Repositories.Tabs;

  /// <summary>
  /// Sitecore discovers and runs this type through the IServicesConfigurator contract. It has no
  /// fields, so Configure is its only effect on the container.
  /// </summary>
  public class RegisterDependencies : IServicesConfigurator
  {

    /// <summary>
    /// The method only adds descriptors to p_ServiceCollection and builds nothing. Any type whose
    /// constructor needs a service that is neither registered here nor by Sitecore will fail when
    /// it is resolved, not when this method runs. Adding the same service type twice would let the
    /// later descriptor win for single resolution, while an IEnumerable request would return both.
    /// </summary>
    public void Configure(IServiceCollection p_ServiceCollection)
    {
      // The converter is the one registration with no matching controller. Callers resolve it
      // through IMvcRenderingConverter, so a different converter can be swapped in by changing
      // only this line.
      p_ServiceCollection.AddTransient<IMvcRenderingConverter, MvcRenderingConverter>();
      // From here on each repository interface is registered next to the controller that appears
      // to use it. If a repository is removed but its controller stays, the controller still
      // registers but fails on resolution if its constructor asks for that interface.
      p_ServiceCollection.AddTransient<IAnalyticsRepository, AnalyticsRepository>();
      // Controllers are registered as their concrete type with no interface, so only a request for
      // that exact class finds this descriptor. Transient lifetime gives each request a fresh
      // controller, which keeps the controller's per-request state separate.
      p_ServiceCollection.AddTransient<AnalyticsController>();
      p_ServiceCollection.AddTransient<ICommerceQueryRepository, CommerceQueryRepository>();
      p_ServiceCollection.AddTransient<CommerceQueryController>();
      p_ServiceCollection.AddTransient<IAldevelForSitecoreAnalyticsRepository, AldevelForSitecoreAnalyticsRepository>();
      p_ServiceCollection.AddTransient<AldevelForSitecoreAnalyticsController>();
      p_ServiceCollection.AddTransient<IPageViewAnalyticsRepository, PageViewAnalyticsRepository>();
      p_ServiceCollection.AddTransient<PageViewAnalyticsController>();
      p_ServiceCollection.AddTransient<ISendAnalyticsToSitecoreRepository, SendAnalyticsToSitecoreRepository>();
      p_ServiceCollection.AddTransient<SendAnalyticsToSitecoreController>();
      // The Breadcrumbs through SmartSnippet pairs follow the same interface-then-controller
      // pattern. Keeping each pair together makes it easy to see a controller whose repository is
      // missing.
      p_ServiceCollection.AddTransient<IBreadcrumbsRepository, BreadcrumbsRepository>();
      p_ServiceCollection.AddTransient<BreadcrumbsController>();
      p_ServiceCollection.AddTransient<IDidYouMeanRepository, DidYouMeanRepository>();
      p_ServiceCollection.AddTransient<DidYouMeanController>();
      p_ServiceCollection.AddTransient<IErrorReportRepository, ErrorReportRepository>();
      p_ServiceCollection.AddTransient<ErrorReportController>();
      p_ServiceCollection.AddTransient<IPagerRepository, PagerRepository>();
      p_ServiceCollection.AddTransient<PagerController>();
      p_ServiceCollection.AddTransient<IQueryDurationRepository, QueryDurationRepository>();
      p_ServiceCollection.AddTransient<QueryDurationController>();
      p_ServiceCollection.AddTransient<IQuerySummaryRepository, QuerySummaryRepository>();
      p_ServiceCollection.AddTransient<QuerySummaryController>();
      p_ServiceCollection.AddTransient<IResultLayoutRepository, ResultLayoutRepository>();
      p_ServiceCollection.AddTransient<ResultLayoutController>();
      p_ServiceCollection.AddTransient<IResultsPerPageRepository, ResultsPerPageRepository>();
      p_ServiceCollection.AddTransient<ResultsPerPageController>();
      p_ServiceCollection.AddTransient<ISettingsButtonRepository, SettingsButtonRepository>();
      p_ServiceCollection.AddTransient<SettingsButtonController>();
      // SmartSnippetSuggestions and SmartSnippet are separate service types, so each controller
      // gets its own repository rather than a shared one.
      p_ServiceCollection.AddTransient<ISmartSnippetSuggestionsRepository, SmartSnippetSuggestionsRepository>();
      p_ServiceCollection.AddTransient<SmartSnippetSuggestionsController>();
      p_ServiceCollection.AddTransient<ISmartSnippetRepository, SmartSnippetRepository>();
      p_ServiceCollection.AddTransient<SmartSnippetController>();
      // The facet registrations are separate types for the plain, range, slider and dynamic
      // variants. A new facet variant needs both its repository pair and its controller added, or
      // it will not resolve from this collection.
      p_ServiceCollection.AddTransient<ICategoryFacetRepository, CategoryFacetRepository>();
      p_ServiceCollection.AddTransient<CategoryFacetController>();
      p_ServiceCollection.AddTransient<IDynamicFacetManagerRepository, DynamicFacetManagerRepository>();
      p_ServiceCollection.AddTransient<DynamicFacetManagerController>();
      p_ServiceCollection.AddTransient<IDynamicFacetRepository, DynamicFacetRepository>();
      p_ServiceCollection.AddTransient<DynamicFacetController>();
      p_ServiceCollection.AddTransient<IDynamicDateFacetRangeRepository, DynamicDateFacetRangeRepository>();
      p_ServiceCollection.AddTransient<DynamicDateFacetRangeController>();
      p_ServiceCollection.AddTransient<IDynamicDistanceFacetRangeRepository, DynamicDistanceFacetRangeRepository>();
      p_ServiceCollection.AddTransient<DynamicDistanceFacetRangeController>();
      p_ServiceCollection.AddTransient<IDynamicNumericFacetRangeRepository, DynamicNumericFacetRangeRepository>();
      p_ServiceCollection.AddTransient<DynamicNumericFacetRangeController>();
      p_ServiceCollection.AddTransient<IDynamicHierarchicalFacetRepository, DynamicHierarchicalFacetRepository>();
      p_ServiceCollection.AddTransient<DynamicHierarchicalFacetController>();
      p_ServiceCollection.AddTransient<IDateFacetSliderRepository, DateFacetSliderRepository>();
      p_ServiceCollection.AddTransient<DateFacetSliderController>();
      p_ServiceCollection.AddTransient<INumericFacetSliderRepository, NumericFacetSliderRepository>();
      p_ServiceCollection.AddTransient<NumericFacetSliderController>();
      // FacetRepository and FacetController are plain service types with no base-type mapping.
      // Requesting IFacetRepository never returns one of the range or slider repositories
      // registered nearby.
      p_ServiceCollection.AddTransient<IFacetRepository, FacetRepository>();
      p_ServiceCollection.AddTransient<FacetController>();
      p_ServiceCollection.AddTransient<IDateFacetRangeRepository, DateFacetRangeRepository>();
      p_ServiceCollection.AddTransient<DateFacetRangeController>();
      p_ServiceCollection.AddTransient<IDistanceFacetRangeRepository, DistanceFacetRangeRepository>();
      p_ServiceCollection.AddTransient<DistanceFacetRangeController>();
      p_ServiceCollection.AddTransient<INumericFacetRangeRepository, NumericFacetRangeRepository>();
      p_ServiceCollection.AddTransient<NumericFacetRangeController>();
      // The three position-provider repositories are independent registrations. Nothing here
      // chooses between them, so each controller resolves only its own repository.
      p_ServiceCollection.AddTransient<IGoogleApiPositionProviderRepository, GoogleApiPositionProviderRepository>();
      p_ServiceCollection.AddTransient<GoogleApiPositionProviderController>();
      p_ServiceCollection.AddTransient<INavigatorPositionProviderRepository, NavigatorPositionProviderRepository>();
      p_ServiceCollection.AddTransient<NavigatorPositionProviderController>();
      p_ServiceCollection.AddTransient<ISitecorePositionProviderRepository, SitecorePositionProviderRepository>();
      p_ServiceCollection.AddTransient<SitecorePositionProviderController>();
      // These resource and user-context repositories are transient like the rest. Any data they
      // load is rebuilt on each resolution unless the implementation caches it elsewhere.
      p_ServiceCollection.AddTransient<IDistanceResourcesRepository, DistanceResourcesRepository>();
      p_ServiceCollection.AddTransient<DistanceResourcesController>();
      p_ServiceCollection.AddTransient<ISearchResourcesRepository, SearchResourcesRepository>();
      p_ServiceCollection.AddTransient<SearchResourcesController>();
      p_ServiceCollection.AddTransient<IUserContextRepository, UserContextRepository>();
      p_ServiceCollection.AddTransient<UserContextController>();
      // The file and item result-template pairs register side by side under distinct interfaces,
      // so either can be changed without affecting the other.
      p_ServiceCollection.AddTransient<IFileResultTemplateRepository, FileResultTemplateRepository>();
      p_ServiceCollection.AddTransient<FileResultTemplateController>();
      p_ServiceCollection.AddTransient<IItemResultTemplateRepository, ItemResultTemplateRepository>();
      p_ServiceCollection.AddTransient<ItemResultTemplateController>();
      // The omnibox result list and the main results list keep separate interfaces. Replacing one
      // implementation does not change what the other controller receives.
      p_ServiceCollection.AddTransient<IOmniboxResultListRepository, OmniboxResultListRepository>();
      p_ServiceCollection.AddTransient<OmniboxResultListController>();
      p_ServiceCollection.AddTransient<IResultsListRepository, ResultsListRepository>();
      p_ServiceCollection.AddTransient<ResultsListController>();
      // AutomaticBoosting through SitecoreInstanceFilter contribute query-shaping components. Each
      // has its own repository interface rather than a common one.
      p_ServiceCollection.AddTransient<IAutomaticBoostingRepository, AutomaticBoostingRepository>();
      p_ServiceCollection.AddTransient<AutomaticBoostingController>();
      p_ServiceCollection.AddTransient<IExternalContentRepository, ExternalContentRepository>();
      p_ServiceCollection.AddTransient<ExternalContentController>();
      p_ServiceCollection.AddTransient<IQueryFilterRepository, QueryFilterRepository>();
      p_ServiceCollection.AddTransient<QueryFilterController>();
      p_ServiceCollection.AddTransient<IQueryRankingRepository, QueryRankingRepository>();
      p_ServiceCollection.AddTransient<QueryRankingController>();
      p_ServiceCollection.AddTransient<ISitecoreInstanceFilterRepository, SitecoreInstanceFilterRepository>();
      p_ServiceCollection.AddTransient<SitecoreInstanceFilterController>();
      // The suggestion and searchbox pairs are registered individually. GlobalSearchbox and
      // Searchbox are distinct service types, so a component cannot accidentally get the other's
      // repository.
      p_ServiceCollection.AddTransient<IFacetValueSuggestionsRepository, FacetValueSuggestionsRepository>();
      p_ServiceCollection.AddTransient<FacetValueSuggestionsController>();
      p_ServiceCollection.AddTransient<IQuerySuggestPreviewRepository, QuerySuggestPreviewRepository>();
      p_ServiceCollection.AddTransient<QuerySuggestPreviewController>();
      p_ServiceCollection.AddTransient<ISearchboxRepository, SearchboxRepository>();
      p_ServiceCollection.AddTransient<SearchboxController>();
      p_ServiceCollection.AddTransient<IGlobalSearchboxRepository, GlobalSearchboxRepository>();
      p_ServiceCollection.AddTransient<GlobalSearchboxController>();
      p_ServiceCollection.AddTransient<IRecommendationsRepository, RecommendationsRepository>();
      p_ServiceCollection.AddTransient<RecommendationsController>();
      p_ServiceCollection.AddTransient<IRelatedQueryRepository, RelatedQueryRepository>();
      p_ServiceCollection.AddTransient<RelatedQueryController>();
      // The search interface pair is registered like every other component. Nothing in this list
      // gives it a different lifetime or any ordering precedence.
      p_ServiceCollection.AddTransient<ISearchInterfaceRepository, SearchInterfaceRepository>();
      p_ServiceCollection.AddTransient<SearchInterfaceController>();
      // The section registrations pair ExternalComponentsSection and ResultsSortsSection with
      // their own repositories.
      p_ServiceCollection.AddTransient<IExternalComponentsSectionRepository, ExternalComponentsSectionRepository>();
      p_ServiceCollection.AddTransient<ExternalComponentsSectionController>();
      p_ServiceCollection.AddTransient<IResultsSortsSectionRepository, ResultsSortsSectionRepository>();
      p_ServiceCollection.AddTransient<ResultsSortsSectionController>();
      // These settings-panel option pairs follow the same transient pattern. Changing any of them
      // to singleton would share one repository across concurrent requests, which then requires
      // that implementation to be safe for concurrent use.
      p_ServiceCollection.AddTransient<IAdvancedSearchRepository, AdvancedSearchRepository>();
      p_ServiceCollection.AddTransient<AdvancedSearchController>();
      p_ServiceCollection.AddTransient<IExportToExcelRepository, ExportToExcelRepository>();
      p_ServiceCollection.AddTransient<ExportToExcelController>();
      p_ServiceCollection.AddTransient<IPreferencesPanelRepository, PreferencesPanelRepository>();
      p_ServiceCollection.AddTransient<PreferencesPanelController>();
      p_ServiceCollection.AddTransient<IResultsPreferencesRepository, ResultsPreferencesRepository>();
      p_ServiceCollection.AddTransient<ResultsPreferencesController>();
      p_ServiceCollection.AddTransient<IShareQueryRepository, ShareQueryRepository>();
      p_ServiceCollection.AddTransient<ShareQueryController>();
      // The four sort pairs (date, distance, field, relevancy) are distinct registrations. A new
      // sort kind needs its own interface mapping and controller line.
      p_ServiceCollection.AddTransient<IDateSortRepository, DateSortRepository>();
      p_ServiceCollection.AddTransient<DateSortController>();
      p_ServiceCollection.AddTransient<IDistanceSortRepository, DistanceSortRepository>();
      p_ServiceCollection.AddTransient<DistanceSortController>();
      p_ServiceCollection.AddTransient<IFieldSortRepository, FieldSortRepository>();
      p_ServiceCollection.AddTransient<FieldSortController>();
      p_ServiceCollection.AddTransient<IRelevancySortRepository, RelevancySortRepository>();
      p_ServiceCollection.AddTransient<RelevancySortController>();
      // The tab pair is the last registration. Because the method only appends descriptors, adding
      // new components after it changes nothing for those already listed.
      p_ServiceCollection.AddTransient<ITabRepository, TabRepository>();
      p_ServiceCollection.AddTransient<TabController>();
    }

  }

}
