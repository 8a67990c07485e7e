/*
 * Holds the English texts for UI labels, tooltips, validation errors and warnings as public string
 * constants, and the whole class is obsolete. Despite the class name, each value is the full
 * display text rather than a short key, so any reference gets that sentence directly. Because they
 * are const, C# copies each value into every assembly that uses it at compile time, so an edited
 * text only reaches callers once they are rebuilt. Two entries carry a {0} placeholder and must be
 * formatted with one argument.
 */
using System;

namespace Aldevel.UI
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public static class LocalizedStringKeys
  {
    public const string AUTOMATIC_RANGE_NOT_AVAILABLE = "The automatic range feature is not available for the current component. Please select a valid custom range.";
    public const string BOOSTING_ADVANCED_SETTINGS = "Advanced boosting settings";
    /// <summary>
    /// The colon is part of the value, so callers should not add their own after this label.
    /// </summary>
    public const string BOOSTING_WEIGHT_RANGE = "Boosting weight range:";
    public const string BOOSTING_WEIGHT_RANGE_TOOLTIP = "Boosting weight range tooltip.";
    /// <summary>
    /// Section header texts that separate computed fields from configured fields.
    /// </summary>
    public const string COMPUTED_FIELDS = "Computed Fields";
    public const string CONDITION_MUST_HAVE_A_FIELD_NAME = "You must enter a field name.";
    public const string CONDITION_MUST_HAVE_A_VALUE = "You must enter a comparison value.";
    public const string CONDITION_MUST_HAVE_AN_OPERATOR = "You must select an operator.";
    public const string CONFIGURED_FIELDS = "Configured Fields";
    /// <summary>
    /// Uses {0} twice, and both are filled by the single first format argument: formatting with
    /// "Box" names "Box" in both sentences. The \n escape puts a line break before the question.
    /// </summary>
    public const string CONFIRM_DATASOURCE_CHANGE = "\"{0}\" is used by other components.\n Are you sure you want to modify \"{0}\"?";
    public const string CREATED = "Created";
    public const string CREATED_BY = "Created by";
    public const string CREATION_TIME = "Creation time.";
    public const string CUSTOM_RANGE_INVALID = "Custom Ranges contains invalid base ranges.";
    public const string CUSTOM_RANGE_TYPE_DOESNT_MATCH = "The type of the selected field does not match the type of the selected custom range.";
    /// <summary>
    /// Describes a custom range that searches on one value while excluding that same value.
    /// </summary>
    public const string CUSTOM_RANGE_END_NON_INCLUSIVE = "Custom Range searches on one value while excluding this value from search.";
    public const string CUSTOM_RANGE_ITEM_NOT_FOUND = "Custom Range item does not exists.";
    public const string NO_SUGGESTIONS_BUTTON_HEADER = "No search box suggestions";
    /// <summary>
    /// Refers to "the above functionalities", so it reads correctly only when shown below the
    /// suggestion options it disables.
    /// </summary>
    public const string NO_SUGGESTIONS_BUTTON_TOOLTIP = "Disables the above functionalities";
    /// <summary>
    /// Gives the absence of Sitecore's DMS as the reason automatic boosting is unavailable.
    /// </summary>
    public const string DISABLED_AUTOMATIC_BOOSTING = "The Automatic Boosting feature is unavailable because Sitecore's DMS is currently not installed.";
    public const string DOMINANT_KEYS_BOOSTING_INFLUENCE = "Dominant keys boosting influence (%):";
    public const string DOMINANT_KEYS_BOOSTING_INFLUENCE_TOOLTIP = "Dominant keys boosting threshold tooltip.";
    public const string DOMINANT_KEYS_BOOSTING_VALUE = "Dominant keys boosting value";
    public const string DOMINANT_KEYS_BOOSTING_VALUE_TOOLTIP = "Dominant keys boosting value tooltip.";
    public const string EDIT_NEW_DATASOURCE_PROPERTIES = "Edit New Datasource Properties";
    public const string ENABLE_AUTOMATIC_BOOSTING = "Enable automatic boosting";
    public const string ENABLE_AUTOMATIC_BOOSTING_TOOLTIP = "Enable automatic boosting tooltip.";
    /// <summary>
    /// ERRORS and WARNINGS are the two header texts that group validation messages.
    /// </summary>
    public const string ERRORS = "Errors";
    public const string FIELD_MUST_BE_FACET = "The field must be configured as facet.";
    public const string FIELD_NAME_MUST_BE_SET = "The field name must be set.";
    public const string FRIENDLY_SEARCH_UNAVAILABLE_DETAIL = "If the problem persists contact the administrator.";
    public const string FRIENDLY_SEARCH_UNAVAILABLE_TITLE = "Search is currently unavailable";
    /// <summary>
    /// {0} takes the shared item's path: formatting with "/a/b" yields "This content item is
    /// shared. Item path: /a/b".
    /// </summary>
    public const string GLOBAL_ITEM_WARNING = "This content item is shared. Item path: {0}";
    public const string HAS_LAYOUT_ERROR_MESSAGE = "The item must have a layout.";
    public const string HEADER_NO_CUSTOM_RANGES = "Automatic ranges definition";
    public const string HEADER_NO_CUSTOM_DATE_RANGES = "Automatic date ranges definition";
    public const string INDEX_AUTOMATICALLY_DETECTED = "Automatically detected";
    /// <summary>
    /// Like the number-of-values and result-list-height texts, this states "greater than zero", so
    /// zero itself falls under the message.
    /// </summary>
    public const string INFINITE_SCROLL_PAGE_SIZE_MUST_BE_GREATER_THAN_ZERO = "The infinite scroll page size must be greater than zero.";
    /// <summary>
    /// Ends with a colon and a trailing space, unlike BOOSTING_WEIGHT_RANGE, so text placed right
    /// after it is already separated.
    /// </summary>
    public const string INFLUENCE_BOOSTING = "Boosting influence (%): ";
    public const string INFLUENCE_BOOSTING_TOOLTIP = "Boosting influence tooltip.";
    public const string IS_NUMERIC_FIELD = "The field must be numeric.";
    public const string LANGUAGE = "Language";
    public const string LAST_TIME_MODIFIED = "Last time modified.";
    public const string NUMBER_OF_VALUES_MUST_BE_GREATER_THAN_ZERO = "The number of values must be greater than zero.";
    public const string OMNIBOX_BUTTON_HEADER = "Query suggestions";
    public const string OMNIBOX_BUTTON_TOOLTIP = "Enables the Omnibox component to show query suggestions below the search box while the user types a query.";
    /// <summary>
    /// The header gives the unit as milliseconds, matching the tooltip below it and the
    /// search-as-you-type delay texts.
    /// </summary>
    public const string OMNIBOX_TIMEOUT_HEADER = "Omnibox timeout (ms)";
    public const string OMNIBOX_TIMEOUT_TOOLTIP = "Specifies the delay (in milliseconds) before the omnibox cancels any deferred request that was pushed when providing suggestions for the omnibox.";
    /// <summary>
    /// The member is marked obsolete itself, so a reference warns about the retired feature and not
    /// only about the class.
    /// </summary>
    [Obsolete("The 'Analytics Top Query Suggestions' feature is obsolete.")]
    public const string OMNIBOX_ENABLE_TOP_QUERY_ADDON_HEADER = "Analytics Top Query Suggestions";
    [Obsolete("The 'Analytics Top Query Suggestions' feature is obsolete.")]
    public const string OMNIBOX_ENABLE_TOP_QUERY_ADDON_TOOLTIP = "Specifies whether the omnibox suggests top queries logged by the Aldevel Usage Analytics.";
    /// <summary>
    /// The two REVEAL constants below hold exactly the same texts as this header and its tooltip.
    /// </summary>
    public const string OMNIBOX_ENABLE_ML_QUERY_SUGGEST_ADDON_HEADER = "Aldevel ML Advanced Query Suggestions (Cloud Only)";
    public const string OMNIBOX_ENABLE_ML_QUERY_SUGGEST_ADDON_TOOLTIP = "Specifies whether the omnibox suggests Aldevel ML-powered queries from the Query Suggestion model on the query pipeline used by the search interface.";
    /// <summary>
    /// Same value as OMNIBOX_ENABLE_ML_QUERY_SUGGEST_ADDON_HEADER, so moving to the suggested
    /// constant changes no displayed text.
    /// </summary>
    [Obsolete("Use \"OMNIBOX_ENABLE_ML_QUERY_SUGGEST_ADDON_HEADER\" instead.")]
    public const string OMNIBOX_ENABLE_REVEAL_QUERY_SUGGEST_ADDON_HEADER = "Aldevel ML Advanced Query Suggestions (Cloud Only)";
    /// <summary>
    /// Same value as OMNIBOX_ENABLE_ML_QUERY_SUGGEST_ADDON_TOOLTIP, so switching constants leaves
    /// the text unchanged.
    /// </summary>
    [Obsolete("Use \"OMNIBOX_ENABLE_ML_QUERY_SUGGEST_ADDON_TOOLTIP\" instead.")]
    public const string OMNIBOX_ENABLE_REVEAL_QUERY_SUGGEST_ADDON_TOOLTIP = "Specifies whether the omnibox suggests Aldevel ML-powered queries from the Query Suggestion model on the query pipeline used by the search interface.";
    /// <summary>
    /// Parenthesised note stating that the omnibox settings do not apply on mobile layouts.
    /// </summary>
    public const string OMNIBOX_PROPERTIES_NOTE = "(not available on mobile layouts)";
    /// <summary>
    /// States a dependency between settings: the advanced omnibox options require query suggestions
    /// to be enabled first.
    /// </summary>
    public const string OMNIBOX_ADVANCED_OPTIONS_WARNING = "Query suggestions must be enabled to use Advanced Omnibox Options.";
    /// <summary>
    /// Names the two accepted forms of the partial match threshold: a plain number or a percentage.
    /// </summary>
    public const string PARTIAL_MATCH_THRESHOLD_WARNING = "Partial match threshold must be either a number or a percentage.";
    /// <summary>
    /// This text and the next both point the user to the diagnostic page for details.
    /// </summary>
    public const string HAVE_NO_ACCESS_TO_ORG = "You have no access to the current organization. Make sure the organization exists or see the diagnostic page for more info.";
    public const string UNABLE_TO_CREATE_SEARCH_CONTEXT = "Unable to create the search context. Please check diagnostic page for more info.";
    public const string RESULT_LIST_HEIGHT_MUST_BE_GREATER_THAN_ZERO = "The height of the result list must be greater than zero.";
    public const string RULE = "Rule";
    public const string RULE_CONDITION_IS_NOT_SUPPORTED = "The rule condition is not supported";
    public const string RULE_CONTAINS_UNSUPPORTED_ACTION = "The rule contains unsupported actions.";
    /// <summary>
    /// Together with RULE_MUST_CONTAIN_BOOST_ACTION, this expresses that a boosting rule needs
    /// exactly one boost action; zero and several each get their own message.
    /// </summary>
    public const string RULE_HAS_MORE_THAN_ONE_BOOST_ACTION = "The rule has more than one boost action.";
    public const string RULE_MUST_CONTAIN_BOOST_ACTION = "The rule must contains a boost action.";
    public const string RULE_MUST_HAVE_A_CONDITION = "The rule must have a condition.";
    public const string STAND_ALONE_SEARCH_BOX_MUST_LINK_SEARCH_PAGE = "The search box must link to a search page.";
    public const string SEARCH_AS_YOU_TYPE_BUTTON_HEADER = "Search as you type";
    public const string SEARCH_AS_YOU_TYPE_BUTTON_TOOLTIP = "Updates search results while users type a query.";
    public const string SEARCH_AS_YOU_TYPE_DELAY_HEADER = "Search as you type delay (ms)";
    public const string SEARCH_AS_YOU_TYPE_DELAY_TOOLTIP = "Specifies the delay in milliseconds before a new query is triggered when the user modifies its query inside the query box.";
    public const string SEARCH_INDEX_UNAVAILABLE = "The Aldevel search index is currently unavailable";
    public const string SELECT_FIELD = "Select Field";
    public const string SELECT_IS_DATE = "Select IsDate";
    public const string SELECT_RANGES = "Select Ranges";
    public const string SELECT_TEMPLATE = "Select Template";
    public const string SLIDER_EMPTY_DATE = "Slider date is empty.";
    /// <summary>
    /// As worded, the minimum must be strictly lower than the maximum, so equal bounds also match
    /// this message.
    /// </summary>
    public const string SLIDER_INVALID_RANGE = "Slider minimum must be lower than slider maximum.";
    public const string SLIDER_INVALID_CAPTION = "Slider caption is not valid.";
    public const string SORT_ORDER_MUST_BE_SET = "The sort order must be set.";
    /// <summary>
    /// This message and the next apply only when the chosen default sort type calls for a direction
    /// or a field.
    /// </summary>
    public const string SORT_DIRECTION_MUST_BE_SET = "The specified default sort type requires the selection of a sort direction.";
    public const string SORT_FIELD_MUST_BE_SET = "The specified default sort type requires the selection of a sort field.";
    public const string DISTANCE_FIELD_NAME_MUST_BE_SET = "The distance field name needs to be set.";
    public const string FIELD_DOES_NOT_EXIST = "The field does not exist.";
    public const string TEMPLATE = "Template";
    public const string UNIFORM_RESOURCE_IDENTIFIER = "Uniform resource identifier";
    public const string UNIQUE_ID_MUST_BE_SET = "Unique id must be set.";
    /// <summary>
    /// Tells the editor to replace a token in the Unique ID through the component properties;
    /// UNIQUE_ID_MUST_BE_SET covers an unset ID.
    /// </summary>
    public const string UNIQUE_ID_MUST_NOT_BE_TOKEN = "The Unique ID must not be a token. Edit the component properties to replace the token.";
    public const string COMPONENT_VALIDATION_ERROR = "Unable to validate the component";
    public const string UPDATED_BY = "Updated by";
    public const string WARNINGS = "Warnings";
  }
}
