/*
 * Defines a fixed catalogue of page events, each a shared SitecorePageEvent pairing an id string
 * with a display name. The static constructor builds every instance once, before any property
 * value is first returned, and the private setters stop code outside this class from replacing
 * one. Because SitecorePageEvent converts implicitly to string, any property here can be passed
 * where a string is expected and yields its Name; for example, DocumentClick gives "Document
 * Click".
 */
namespace Aldevel.Analytics.Events
{
  /// <summary>
  /// Holds all the Sitecore Analytics page events relative to Aldevel for Sitecore.
  /// </summary>
  public static class SitecorePageEvents
  {
    /// <summary>
    /// Every property returns the same instance on each read, so two reads of BreadcrumbClick are
    /// reference-equal, and a change to that object's public Guid or Name would be seen by all
    /// later readers.
    /// </summary>
    public static SitecorePageEvent BreadcrumbAdvancedSearch { get; private set; }

    public static SitecorePageEvent BreadcrumbClick { get; private set; }

    public static SitecorePageEvent BreadcrumbReset { get; private set; }

    /// <summary>
    /// The category facet events are separate instances, with their own ids and names, from the
    /// plain facet events further down, so code matching on FacetSelection does not catch
    /// CategoryFacetSelect.
    /// </summary>
    public static SitecorePageEvent CategoryFacetBreadcrumb { get; private set; }

    public static SitecorePageEvent CategoryFacetClear { get; private set; }

    public static SitecorePageEvent CategoryFacetReload { get; private set; }

    public static SitecorePageEvent CategoryFacetSelect { get; private set; }

    public static SitecorePageEvent ContextRemove { get; private set; }

    public static SitecorePageEvent DidYouMean { get; private set; }

    public static SitecorePageEvent DocumentClick { get; private set; }

    public static SitecorePageEvent DocumentTag { get; private set; }

    /// <summary>
    /// For most entries the Name is the property name split into words; ErrorClearQuery, for
    /// example, becomes "Error Clear Query". QuickviewClick and SearchboxClear are the exceptions
    /// noted below.
    /// </summary>
    public static SitecorePageEvent ErrorBack { get; private set; }

    public static SitecorePageEvent ErrorClearQuery { get; private set; }

    public static SitecorePageEvent ErrorRetry { get; private set; }

    public static SitecorePageEvent FacetClearAll { get; private set; }

    public static SitecorePageEvent FacetDeselection { get; private set; }

    public static SitecorePageEvent FacetExclusion { get; private set; }

    /// <summary>
    /// FacetSliderClick and FacetSliderGraphClick are declared before FacetSearch but assigned
    /// after it in the static constructor; neither order affects the values.
    /// </summary>
    public static SitecorePageEvent FacetSliderClick { get; private set; }

    public static SitecorePageEvent FacetSliderGraphClick { get; private set; }

    public static SitecorePageEvent FacetSearch { get; private set; }

    public static SitecorePageEvent FacetSelection { get; private set; }

    /// <summary>
    /// FacetSelectionFromOmnibox and FacetSelectionFromResults have ids and names distinct from
    /// FacetSelection, so a lookup by FacetSelection's Guid or Name will not match them.
    /// </summary>
    public static SitecorePageEvent FacetSelectionFromOmnibox { get; private set; }

    public static SitecorePageEvent FacetSelectionFromResults { get; private set; }

    public static SitecorePageEvent FacetSort { get; private set; }

    public static SitecorePageEvent FacetToggle { get; private set; }

    public static SitecorePageEvent FacetUnexclusion { get; private set; }

    public static SitecorePageEvent InterfaceChange { get; private set; }

    public static SitecorePageEvent NoResultsBack { get; private set; }

    public static SitecorePageEvent OmniboxAnalytics { get; private set; }

    public static SitecorePageEvent OmniboxFromLink { get; private set; }

    /// <summary>
    /// Pager's Name is the single word "Pager", and its string conversion yields exactly that.
    /// </summary>
    public static SitecorePageEvent Pager { get; private set; }

    public static SitecorePageEvent QueryError { get; private set; }

    /// <summary>
    /// QuickviewClick's Name is "Quick View Click", with a space the property name lacks, so text
    /// built from the property name would not match it.
    /// </summary>
    public static SitecorePageEvent QuickviewClick { get; private set; }

    public static SitecorePageEvent RecommendationClick { get; private set; }

    public static SitecorePageEvent RecommendationQuery { get; private set; }

    public static SitecorePageEvent ResultSort { get; private set; }

    public static SitecorePageEvent SearchAsYouType { get; private set; }

    /// <summary>
    /// Likewise, SearchboxClear's Name is "Search Box Clear", not "Searchbox Clear".
    /// </summary>
    public static SitecorePageEvent SearchboxClear { get; private set; }

    public static SitecorePageEvent SearchQueryLink { get; private set; }

    public static SitecorePageEvent SearchQuerySubmit { get; private set; }

    public static SitecorePageEvent TopFieldSuggestionClick { get; private set; }

    /// <summary>
    /// The runtime runs this at most once per application domain, on first access to any member,
    /// and holds other threads back until it finishes, so concurrent first readers all see fully
    /// built instances.
    /// </summary>
    static SitecorePageEvents()
    {
      // Guid is held as an upper-case hyphenated string, not a System.Guid, so matching it against
      // a lower-case or braced form needs Guid parsing rather than plain string equality.
      BreadcrumbAdvancedSearch = new SitecorePageEvent
      {
        Guid = "72E6C7AD-D4CB-4CC4-B1FC-8ADFA9EED36C",
        Name = "Breadcrumb Advanced Search"
      };

      BreadcrumbClick = new SitecorePageEvent
      {
        Guid = "248E38C0-65C9-4B6B-8342-E3D2A7712529",
        Name = "Breadcrumb Click"
      };

      BreadcrumbReset = new SitecorePageEvent
      {
        Guid = "988ABA8D-FDCB-432C-9EDC-438CD7100297",
        Name = "Breadcrumb Reset"
      };

      CategoryFacetBreadcrumb = new SitecorePageEvent
      {
        Guid = "5D1A69A2-66FA-4274-9972-548927DACB19",
        Name = "Category Facet Breadcrumb"
      };

      CategoryFacetClear = new SitecorePageEvent
      {
        Guid = "E42983E8-74B8-4E6C-804C-EC5196DDA79B",
        Name = "Category Facet Clear"
      };

      CategoryFacetReload = new SitecorePageEvent
      {
        Guid = "66B5E499-2E24-42A4-B0CC-9CC273AF054A",
        Name = "Category Facet Reload"
      };

      CategoryFacetSelect = new SitecorePageEvent
      {
        Guid = "F1997EF4-473F-402F-8181-9FD9E0EE76CF",
        Name = "Category Facet Select"
      };

      ContextRemove = new SitecorePageEvent
      {
        Guid = "3B8F7CD0-3525-499C-9D45-F3304830E9FB",
        Name = "Context Remove"
      };

      DidYouMean = new SitecorePageEvent
      {
        Guid = "840F3539-8B5D-40BF-87BD-B9747FC7B990",
        Name = "Did You Mean"
      };

      DocumentClick = new SitecorePageEvent
      {
        Guid = "A4113BAA-32DE-4213-8615-5B3339476915",
        Name = "Document Click"
      };

      DocumentTag = new SitecorePageEvent
      {
        Guid = "00EA95F0-5E14-4A6C-A490-EF215B9C9ADE",
        Name = "Document Tag"
      };

      ErrorBack = new SitecorePageEvent
      {
        Guid = "20BB4C3F-E51F-49CF-9EFD-CDBB2D0BB40D",
        Name = "Error Back"
      };

      ErrorClearQuery = new SitecorePageEvent
      {
        Guid = "A2B1C7AF-AA9B-4CCE-81FA-E235FD3D4064",
        Name = "Error Clear Query"
      };

      ErrorRetry = new SitecorePageEvent
      {
        Guid = "0413AFB2-6F9C-4DFD-BAD9-0371822181D1",
        Name = "Error Retry"
      };

      FacetClearAll = new SitecorePageEvent
      {
        Guid = "134579E4-8116-4000-A4CA-A3A705D781A1",
        Name = "Facet Clear All"
      };

      FacetDeselection = new SitecorePageEvent
      {
        Guid = "CA133E78-8B07-475F-8841-312305F8BEC9",
        Name = "Facet Deselection"
      };

      FacetExclusion = new SitecorePageEvent
      {
        Guid = "D9EA31C4-6246-4FEA-8091-1006A12297CF",
        Name = "Facet Exclusion"
      };

      FacetSearch = new SitecorePageEvent
      {
        Guid = "12C09500-3C78-422E-B6BA-30C1E584ED76",
        Name = "Facet Search"
      };

      FacetSelection = new SitecorePageEvent
      {
        Guid = "F43808B4-5E27-453C-A0BE-9E983678D35B",
        Name = "Facet Selection"
      };

      FacetSelectionFromOmnibox = new SitecorePageEvent
      {
        Guid = "4F80A7BB-E4E1-4C32-87BD-6C2ABFFF0FEC",
        Name = "Facet Selection From Omnibox"
      };

      FacetSelectionFromResults = new SitecorePageEvent
      {
        Guid = "6B8AFA81-77F1-4A72-A165-B5D57DCBF55C",
        Name = "Facet Selection From Results"
      };

      FacetSliderClick = new SitecorePageEvent
      {
        Guid = "7F2A1375-97B9-41C9-8F04-E0E5BC137440",
        Name = "Facet Slider Click"
      };

      FacetSliderGraphClick = new SitecorePageEvent
      {
        Guid = "DD0ED7BD-3C2E-4AD0-9B34-539AF9502C68",
        Name = "Facet Slider Graph Click"
      };

      FacetSort = new SitecorePageEvent
      {
        Guid = "641327D9-F155-4A15-AE6F-A269DE240430",
        Name = "Facet Sort"
      };

      FacetToggle = new SitecorePageEvent
      {
        Guid = "C214508F-A08F-47EA-9B05-139396B779DF",
        Name = "Facet Toggle"
      };

      FacetUnexclusion = new SitecorePageEvent
      {
        Guid = "3FF89995-7C50-4381-9A1D-A4B99A705527",
        Name = "Facet Unexclusion"
      };

      InterfaceChange = new SitecorePageEvent
      {
        Guid = "D85A6488-0B29-4663-8BEF-309C533990D5",
        Name = "Interface Change"
      };

      NoResultsBack = new SitecorePageEvent
      {
        Guid = "5C5D8894-95CA-4295-963F-BAF7A6FF3013",
        Name = "No Results Back"
      };

      OmniboxAnalytics = new SitecorePageEvent
      {
        Guid = "40E100B5-6234-44FE-8272-7AFA4C1A6F9D",
        Name = "Omnibox Analytics"
      };

      OmniboxFromLink = new SitecorePageEvent
      {
        Guid = "60B15184-DCF8-40BD-B9F4-3D9D25B4F8E8",
        Name = "Omnibox From Link"
      };

      Pager = new SitecorePageEvent
      {
        Guid = "2D5E4896-3DE3-4455-8498-6417F3D6DF8C",
        Name = "Pager"
      };

      QueryError = new SitecorePageEvent
      {
        Guid = "BE548490-AA23-46A7-B99B-8C50258AF6F9",
        Name = "Query Error"
      };

      RecommendationClick = new SitecorePageEvent
      {
        Guid = "3107D9CA-D15A-4C9A-9F4B-F3D2096AA2DB",
        Name = "Recommendation Click"
      };

      RecommendationQuery = new SitecorePageEvent
      {
        Guid = "EC2601EE-F9B6-4BD5-9FDA-FB8E0376AD6D",
        Name = "Recommendation Query"
      };

      // SearchQueryLink is assigned here, ahead of QuickviewClick, although it is declared after
      // it; as with the facet entries, this order has no effect.
      SearchQueryLink = new SitecorePageEvent
      {
        Guid = "2B98932F-6860-4535-AF34-30A868A841BC",
        Name = "Search Query Link"
      };

      QuickviewClick = new SitecorePageEvent
      {
        Guid = "E7CE4CDD-6343-48E8-AC7F-D9DC81880CAF",
        Name = "Quick View Click"
      };

      ResultSort = new SitecorePageEvent
      {
        Guid = "2E6FB9E2-14F0-4D97-A359-D1569695B787",
        Name = "Result Sort"
      };

      SearchAsYouType = new SitecorePageEvent
      {
        Guid = "01AEE528-F167-41B2-8153-7AF34F798CD9",
        Name = "Search As You Type"
      };

      SearchboxClear = new SitecorePageEvent
      {
        Guid = "0543EA9B-B532-4BDE-989B-341EF893BBF5",
        Name = "Search Box Clear"
      };

      SearchQuerySubmit = new SitecorePageEvent
      {
        Guid = "B388E6B2-9C69-4FE3-A8FE-6BA0F478EF46",
        Name = "Search Query Submit"
      };

      // TopFieldSuggestionClick is the last instance built; once this assignment runs, every
      // property in the class holds a non-null value.
      TopFieldSuggestionClick = new SitecorePageEvent
      {
        Guid = "73ABD6D0-66DA-4FD3-B161-E67270D15CEA",
        Name = "Top Field Suggestion Click"
      };
    }
  }
}
