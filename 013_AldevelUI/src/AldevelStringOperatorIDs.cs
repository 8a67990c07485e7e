using System;
using System.Collections.Generic;

namespace Aldevel.UI
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public static class AldevelStringOperatorIDs
    {
        public const string STRING_OPERATORS_FOLDER = "{30A4CCA1-681C-49CE-93C8-9C44F3A94A86}";

        public const string EQUALS = "{4AC84242-881E-43D4-8E11-2EA27331DC8E}";
        public const string CONTAINS = "{8A7FD0EE-DB3C-4E49-BFC3-5D45A938DE65}";
        public const string MATCH_REGEX = "{5482CEED-6C0E-4C89-89B2-BCEA9B0068B9}";

        public const string NOT_EQUAL = "{5230215E-24B2-4E1C-93DF-91A56B459B4D}";
        public const string ENDS_WITH = "{36A6A88C-CEF8-4F43-AE71-61BA951FE0F2}";
        public const string STARTS_WITH = "{C8540AD7-7F92-4B68-9E10-286045511513}";
        public const string CONTAINS_KEYWORD = "{5EE6CF61-7A98-42B8-83FE-0002FE4B1AF1}";

        public const string LIKE = "{E0CB86F6-B4DB-41A8-99CD-32D249B9B030}";

        /// <summary>
        /// Several source IDs can map to the same target: two map to EQUALS and two to NOT_EQUAL.
        /// Keys are matched case-sensitively and exactly, so the same GUID with different casing or
        /// braces falls through unchanged.
        /// </summary>
        private static readonly Dictionary<string, string> s_OperatorsMapping = new Dictionary<string, string>
            {
                { "{2E67477C-440C-4BCA-A358-3D29AED89F47}", CONTAINS },
                { "{22E1F05F-A17A-4D0C-B376-6F7661500F03}", ENDS_WITH },
                { "{10537C58-1684-4CAB-B4C0-40C10907CE31}", EQUALS },
                { "{537244C2-3A3F-4B81-A6ED-02AF494C0563}", EQUALS },
                { "{F8641C26-EE27-483C-9FEA-35529ECC8541}", MATCH_REGEX },
                { "{A6AC5A6B-F409-48B0-ACE7-C3E8C5EC6406}", NOT_EQUAL },
                { "{6A7294DF-ECAE-4D5F-A8D2-C69CB1161C09}", NOT_EQUAL },
                { "{FDD7C6B1-622A-4362-9CFF-DDE9866C68EA}", STARTS_WITH }
            };

        /// <summary>
        /// Convert a search provider string operator ID into its equivalent in the context of Aldevel.<br/>
        /// The ids that are not part of the mapping should be exactly the same as it is in the platform.
        /// </summary>
        /// <param name="p_OperatorId">The ID of the search provider's string operator</param>
        /// <returns>The Aldevel version of the operator's id. Empty if no operator ID was given.</returns>
        public static string GetAldevelStringOperatorId(string p_OperatorId)
        {
            // Starts empty, so a null or empty input returns "" without a lookup.
            string aldevelOperatorId = "";
            // If the ID is found in the table, TryGetValue fills in the mapped value. Otherwise
            // the input is passed through unchanged, for example an ID not in the table returns
            // itself.
            if (!string.IsNullOrEmpty(p_OperatorId) && !s_OperatorsMapping.TryGetValue(p_OperatorId, out aldevelOperatorId))
            {
                aldevelOperatorId = p_OperatorId;
            }

            return aldevelOperatorId;
        }
    }
}
