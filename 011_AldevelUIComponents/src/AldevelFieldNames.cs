/*
 * Holds the string names of configurable fields as compile-time constants, grouped by nested
 * static classes for custom data attributes, the omnibox, search behaviour and the search box.
 * Because they are const, C# copies each value into every assembly that uses it at compile time,
 * so a changed value reaches other assemblies only after they are recompiled.
 */
namespace Aldevel.UI.Components
{
  public static class AldevelFieldNames
  {
    public const string BASE_ID_FIELD = "ItemId";

    public static class CustomFields
    {
      public const string ADDITIONAL_DATA_ATTRIBUTES = "AdditionalDataAttributes";
      public const string DO_NOT_PROPAGATE_ADDITIONAL_DATA_ATRIBUTES = "DoNotPropagateAdditionalDataAttributes";
    }

    public static class Omnibox
    {
      /// <summary>
      /// Split over two lines only for length; the value is one unbroken string.
      /// </summary>
      public const string KEEP_OMNIBOX_SUGGESTIONS_PROVIDERS_DEFAULT_ORDERING =
        "KeepOmniboxSuggestionsProvidersDefaultOrdering";

      public const string OMNIBOX_ENABLE_FIELD_ADDON_FIELD_NAME = "OmniboxEnableFieldAddon";
      public const string OMNIBOX_ENABLE_QUERY_EXTENSION_ADDON_FIELD_NAME = "OmniboxEnableQueryExtensionAddon";
      public const string OMNIBOX_ENABLE_SIMPLE_FIELD_ADDON_FIELD_NAME = "OmniboxEnableSimpleFieldAddon";
      public const string OMNIBOX_RESULT_LIST_HEADER_TITLE = "OmniboxResultListHeaderTitle";
      public const string OMNIBOX_RESULT_LIST_ID = "OmniboxResultListUniqueId";
      public const string OMNIBOX_RESULT_LIST_NUMBER_OF_RESULTS = "OmniboxResultListNumberOfResults";
    }

    /// <summary>
    /// Switches and parameters for search behaviour, each kept as its own field name.
    /// </summary>
    public static class Search
    {
      public const string SEARCH_ENABLE_LOWERCASE_OPERATORS = "EnableLowercaseOperators";
      public const string SEARCH_ENABLE_PARTIAL_MATCH = "EnablePartialMatch";
      public const string SEARCH_ENABLE_QUESTION_MARKS = "EnableQuestionMarks";
      public const string SEARCH_ENABLE_SITECORE_ANALYTICS = "EnableSitecoreAnalytics";
      public const string SEARCH_ENABLE_WILDCARDS = "EnableWildcards";
      /// <summary>
      /// Unlike every other value in this class, this one begins with a lower-case letter; keep its
      /// casing exactly when matching against it.
      /// </summary>
      public const string SEARCH_PAGE_FULL_PATH = "pageFullPath";
      public const string SEARCH_PARTIAL_MATCH_KEYWORDS = "PartialMatchKeywords";
      public const string SEARCH_PARTIAL_MATCH_THRESHOLD = "PartialMatchThreshold";
      public const string SEARCH_THROW_EXCEPTION_ON_VALIDATION_ERROR = "ThrowExceptionOnValidationError";
    }

    public static class Searchbox
    {
      public const string SEARCH_BOX_BEHAVIOR = "SearchBoxBehavior";
      public const string SEARCH_BOX_ID = "SearchBoxUniqueId";
      public const string SEARCH_BOX_PLACEHOLDER_TEXT = "SearchBoxPlaceholderText";
      public const string SEARCH_BOX_SEARCH_PAGE_ITEM_ID = "SearchPageItemId";
    }
  }
}
