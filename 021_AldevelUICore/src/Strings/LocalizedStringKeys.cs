/*
 * Holds the keys for localized UI text as string constants, where each key is itself the English
 * wording of the message, label or tooltip. Because they are const, their values are copied into
 * every assembly that uses them at compile time, so changing one needs those callers rebuilt to
 * pick it up.
 */
namespace Aldevel.UI.Core.Strings
{
    public static class LocalizedStringKeys
    {
        /// <summary>
        /// Label keys in this group end with a colon, and that exact punctuation is part of the
        /// key, so any translation lookup must use the string exactly as written.
        /// </summary>
        public const string BOOSTING_WEIGHT_RANGE = "Boosting weight range:";
        public const string BOOSTING_WEIGHT_RANGE_TOOLTIP = "Boosting weight range tooltip.";
        public const string COMPONENT_VALIDATION_ERROR = "Unable to validate the component";
        public const string CONDITION_MUST_HAVE_A_FIELD_NAME = "You must enter a field name.";
        public const string CONDITION_MUST_HAVE_A_VALUE = "You must enter a comparison value.";
        public const string CONDITION_MUST_HAVE_AN_OPERATOR = "You must select an operator.";
        public const string CREATED = "Created";
        /// <summary>
        /// The backslash-escaped quotes are part of the key text, so the stored key contains the
        /// quoted pattern MAJOR.MINOR.
        /// </summary>
        public const string CDN_VERSION_FORMAT_IS_INVALID = "The CDN version format is invalid. It should match the following version pattern: \"MAJOR.MINOR\".";
        public const string DISABLED_AUTOMATIC_BOOSTING = "The Automatic Boosting feature is unavailable because Sitecore's DMS is currently not installed.";
        public const string DOMINANT_KEYS_BOOSTING_INFLUENCE = "Dominant keys boosting influence (%):";
        public const string DOMINANT_KEYS_BOOSTING_INFLUENCE_TOOLTIP = "Dominant keys boosting threshold tooltip.";
        public const string ENABLE_AUTOMATIC_BOOSTING = "Enable automatic boosting";
        public const string ENABLE_AUTOMATIC_BOOSTING_TOOLTIP = "Enable automatic boosting tooltip.";
        public const string ERRORS = "Errors";
        public const string FIELD_MUST_BE_FACET = "The field must be configured as facet.";
        public const string FIELD_NAME_MUST_BE_SET = "The field name must be set.";
        public const string GLOBAL_ITEM_WARNING = "This content item is shared. Item path:";
        /// <summary>
        /// This value and HEADER_NO_DYNAMIC_CUSTOM_DATE_RANGES are the same string, so anything
        /// keyed on the text itself sees them as one entry and gives them the same translation.
        /// </summary>
        public const string HEADER_NO_CUSTOM_DATE_RANGES = "Automatic date ranges definition";
        /// <summary>
        /// Shares its value with HEADER_NO_DYNAMIC_CUSTOM_RANGES, just as the date-range pair above
        /// does.
        /// </summary>
        public const string HEADER_NO_CUSTOM_RANGES = "Automatic ranges definition";
        public const string HEADER_NO_DYNAMIC_CUSTOM_DATE_RANGES = "Automatic date ranges definition";
        public const string HEADER_NO_DYNAMIC_CUSTOM_RANGES = "Automatic ranges definition";
        public const string INDEX_AUTOMATICALLY_DETECTED = "Automatically detected";
        /// <summary>
        /// Unlike BOOSTING_WEIGHT_RANGE, this key ends with a colon followed by a space, and that
        /// trailing space is part of the key.
        /// </summary>
        public const string INFLUENCE_BOOSTING = "Boosting influence (%): ";
        public const string INFLUENCE_BOOSTING_TOOLTIP = "Boosting influence tooltip.";
        public const string LANGUAGE = "Language";
        public const string NUMBER_OF_VALUES_MUST_BE_GREATER_THAN_ZERO = "The number of values must be greater than zero.";
        public const string RULE = "Rule";
        public const string RULE_CONDITION_IS_NOT_SUPPORTED = "The rule condition is not supported";
        public const string RULE_CONTAINS_UNSUPPORTED_ACTION = "The rule contains unsupported actions.";
        public const string RULE_HAS_MORE_THAN_ONE_BOOST_ACTION = "The rule has more than one boost action.";
        public const string RULE_MUST_CONTAIN_BOOST_ACTION = "The rule must contains a boost action.";
        public const string RULE_MUST_HAVE_A_CONDITION = "The rule must have a condition.";
        public const string RULE_INVALID_FIELD_NAME = "The rule condition field name is invalid.";
        public const string RULE_INVALID_OPERATOR_ID = "The rule condition operator is invalid.";
        public const string RULE_INVALID_VALUE = "The rule condition value is invalid.";
        public const string RULE_INVALID_DATE_VALUE = "The rule condition date value is invalid.";
        public const string SEARCH_INDEX_UNAVAILABLE = "The Aldevel search index is currently unavailable";
        public const string SELECT_RANGES = "Select Ranges";
        public const string TEMPLATE = "Template";
        public const string WARNINGS = "Warnings";
    }
}
