/*
 * Holds string keys as constants so callers can refer to each one by name instead of repeating the
 * literal. Only each constant's value is the key itself; renaming a constant leaves its string
 * unchanged.
 */
namespace Aldevel.UI.Components.SearchUiProperties
{
  public static class Prebind
  {
    public const string FIELD_TRANSLATOR = "fieldTranslator";
    /// <summary>
    /// This key's value does not follow from its constant's name, so match on the string value.
    /// </summary>
    public const string DICTIONARY_UNFOLD = "unfoldDictionaryToAttributesPrebind";
    public const string MAIN_SEARCH_INTERFACE_SELECTOR = "mainSearchInterfaceSelector";
    public const string ITEM_ID_SELECTOR = "itemIdSelector";
    public const string ANALYICS_ENABLED = "analyticsEnabled";
    public const string IS_ANONYMOUS = "isAnonymous";
    public const string CURRENT_PAGE_NAME = "currentPageName";
    public const string CURRENT_MAXIMUM_AGE = "currentMaximumAge";
    public const string ALDEVEL_FOR_SITECORE_ANALYTICS_ENDPOINT = "aldevelForSitecoreAnalyticsEndpoint";
  }
}
