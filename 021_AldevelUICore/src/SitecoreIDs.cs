/*
 * Groups Sitecore item IDs, written as braced GUID strings, into nested static classes for
 * templates, operators and numerical operators. Templates also exposes AldevelTemplates, which is
 * built from its own parameter constants, and this collections import supplies that property's
 * IEnumerable type. Because the property is expression-bodied, each access builds a new
 * fourteen-element array, so repeated calls allocate each time.
 */
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Aldevel.UI.Core
{
    /// <summary>
    /// Nesting keeps same-named constants apart: Operators.EQUALS and NumericalOperators.EQUALS are
    /// different IDs, so callers must name the class to pick the right one.
    /// </summary>
    public static class SitecoreIDs
    {
        /// <summary>
        /// Of the sixteen IDs in the parameters region, AldevelTemplates includes fourteen. A new
        /// component parameters template must be added both as a constant and to that list before
        /// it counts as an Aldevel template.
        /// </summary>
        public static class Templates
        {
            #region Constants

            public const string BUCKET_FOLDER = "{ADB6CA4F-03EF-4F47-B9AC-9CE2BA53FF97}";
            public const string MEDIA_FOLDER = "{FE5DD826-48C6-436D-B87A-7C4210C7413B}";

            #endregion

            #region Parameters

            public const string ALDEVEL_SEARCH_BOX_PARAMETERS = "{294075E4-CB2C-4E5F-A646-416FC078581F}";
            /// <summary>
            /// AldevelIDs.SEARCH_PAGE_TEMPLATE is defined as this constant, so changing this value
            /// changes both names.
            /// </summary>
            public const string ALDEVEL_SEARCH_PAGE = "{D0B70D73-C95B-4B8F-B7A6-EBA91CBC8301}";
            public const string ALDEVEL_SEARCH_PARAMETERS = "{5E0C9885-2582-44D0-8296-A90845181835}";
            public const string DATE_SORT_PARAMETERS = "{E7725E1D-FC56-416C-B04C-13D5DE61FF6E}";
            public const string FACET_DATE_SLIDER_PARAMETERS = "{1A4C7DB9-4466-43D0-B21A-E795EE333FCB}";
            public const string FACET_PARAMETERS = "{21CAA282-563F-4666-AD5B-BDA0978B9D36}";
            public const string FACET_RANGE_PARAMETERS = "{8861E1C8-EBC0-42AF-AD9B-DCD2CF6F71C6}";
            public const string FACET_SLIDER_PARAMETERS = "{D0706C86-B94B-476C-8ED4-5B84A4B2A516}";
            public const string FIELD_SORT_PARAMETERS = "{2ECCB5A3-910F-4035-B6FF-AC3F6D416BAB}";
            public const string OMNIBOX_RESULT_LIST_PARAMETERS = "{663EE172-2600-421A-B484-F1CCC77AC3BC}";
            public const string RECOMMENDATIONS_PARAMETERS = "{9F129544-F53D-4696-9193-4018F0DA57F8}";
            public const string RELATED_QUERY_PARAMETERS = "{570046F1-4812-4325-B712-3C441F6C0C3E}";
            public const string RELEVANCY_SORT_PARAMETERS = "{7E77178E-D6D1-4CB0-B8D8-1CD5B62E19FF}";
            public const string SORT_PARAMETERS = "{22E07E51-F379-4DFC-957A-5FEE605DD118}";
            public const string STANDARD_RENDERING_PARAMETERS = "{8CA06D6A-B353-44E8-BC31-B528C7306971}";
            public const string TAB_PARAMETERS = "{2AB40180-5F88-44E2-9052-E910BDA4CC58}";

            #endregion

            #region AldevelTemplates

            /// <summary>
            /// This list leaves out the search page, standard rendering parameters and the folder
            /// templates, so only component parameter templates count as Aldevel templates here.
            /// </summary>
            public static IEnumerable<string> AldevelTemplates => new[]
            {
                ALDEVEL_SEARCH_BOX_PARAMETERS,
                ALDEVEL_SEARCH_PARAMETERS,
                FACET_PARAMETERS,
                FACET_RANGE_PARAMETERS,
                FACET_SLIDER_PARAMETERS,
                FACET_DATE_SLIDER_PARAMETERS,
                SORT_PARAMETERS,
                DATE_SORT_PARAMETERS,
                FIELD_SORT_PARAMETERS,
                RECOMMENDATIONS_PARAMETERS,
                RELATED_QUERY_PARAMETERS,
                RELEVANCY_SORT_PARAMETERS,
                OMNIBOX_RESULT_LIST_PARAMETERS,
                TAB_PARAMETERS
            };

            #endregion
        }

        /// <summary>
        /// Eight operator IDs. NOT_EQUAL also appears in NumericalOperators with a different ID.
        /// </summary>
        public static class Operators
        {
            #region Operators

            public const string CONTAINS = "{2E67477C-440C-4BCA-A358-3D29AED89F47}";
            public const string ENDS_WITH = "{22E1F05F-A17A-4D0C-B376-6F7661500F03}";
            public const string EQUALS = "{10537C58-1684-4CAB-B4C0-40C10907CE31}";
            /// <summary>
            /// EQUALS_CI and NOT_EQUAL_CI are separate items from EQUALS and NOT_EQUAL, each with
            /// its own ID.
            /// </summary>
            public const string EQUALS_CI = "{537244C2-3A3F-4B81-A6ED-02AF494C0563}";
            public const string MATCH_REGEX = "{F8641C26-EE27-483C-9FEA-35529ECC8541}";
            public const string NOT_EQUAL = "{A6AC5A6B-F409-48B0-ACE7-C3E8C5EC6406}";
            public const string NOT_EQUAL_CI = "{6A7294DF-ECAE-4D5F-A8D2-C69CB1161C09}";
            public const string STARTS_WITH = "{FDD7C6B1-622A-4362-9CFF-DDE9866C68EA}";

            #endregion
        }

        /// <summary>
        /// Six IDs: equals, not equal and four ordering comparisons, two strict and two inclusive.
        /// </summary>
        public static class NumericalOperators
        {
            public const string EQUALS = "{066602E2-ED1D-44C2-A698-7ED27FD3A2CC}";
            public const string GREATER_THAN = "{B88CD556-082E-4385-BB76-E4D1B565F290}";
            public const string GREATER_THAN_OR_EQUAL = "{814EF7D0-1639-44FD-AEEF-735B5AC14425}";
            public const string LESS_THAN = "{E362A3A4-E230-4A40-A7C4-FC42767E908F}";
            public const string LESS_THAN_OR_EQUAL = "{2E1FC840-5919-4C66-8182-A33A1039EDBF}";
            public const string NOT_EQUAL = "{3627ED99-F454-4B83-841A-A0194F0FB8B4}";
        }
    }
}
