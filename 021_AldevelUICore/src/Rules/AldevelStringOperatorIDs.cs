/*
 * Defines the GUID strings of the operators the Aldevel controls support and converts other
 * operator IDs into them through a fixed lookup table. An ID found in the table is replaced by its
 * mapped Aldevel ID, an unknown ID is returned unchanged, and null or empty input returns an empty
 * string.
 */
using System.Collections.Generic;

namespace Aldevel.UI.Core.Rules
{
    public static class AldevelStringOperatorIDs
    {
        public const string CONTAINS = "{8A7FD0EE-DB3C-4E49-BFC3-5D45A938DE65}";
        public const string CONTAINS_KEYWORD = "{5EE6CF61-7A98-42B8-83FE-0002FE4B1AF1}";
        public const string ENDS_WITH = "{36A6A88C-CEF8-4F43-AE71-61BA951FE0F2}";
        public const string EQUALS = "{4AC84242-881E-43D4-8E11-2EA27331DC8E}";
        public const string LIKE = "{E0CB86F6-B4DB-41A8-99CD-32D249B9B030}";
        public const string MATCH_REGEX = "{5482CEED-6C0E-4C89-89B2-BCEA9B0068B9}";
        public const string NOT_EQUAL = "{5230215E-24B2-4E1C-93DF-91A56B459B4D}";
        public const string STARTS_WITH = "{C8540AD7-7F92-4B68-9E10-286045511513}";
        public const string STRING_OPERATORS_FOLDER = "{30A4CCA1-681C-49CE-93C8-9C44F3A94A86}";

        /// <summary>
        /// Several source IDs can share one target: two keys map to EQUALS and two map to
        /// NOT_EQUAL. Keys are compared with the default case-sensitive string comparer, so an ID
        /// that differs only in letter case or brace formatting is not found and passes through
        /// unchanged.
        /// </summary>
        private static readonly Dictionary<string, string> s_OperatorsMapping = new Dictionary<string, string> {
            {"{2E67477C-440C-4BCA-A358-3D29AED89F47}", CONTAINS },
            {"{22E1F05F-A17A-4D0C-B376-6F7661500F03}", ENDS_WITH},
            {"{10537C58-1684-4CAB-B4C0-40C10907CE31}", EQUALS},
            {"{537244C2-3A3F-4B81-A6ED-02AF494C0563}", EQUALS},
            {"{F8641C26-EE27-483C-9FEA-35529ECC8541}", MATCH_REGEX},
            {"{A6AC5A6B-F409-48B0-ACE7-C3E8C5EC6406}", NOT_EQUAL},
            {"{6A7294DF-ECAE-4D5F-A8D2-C69CB1161C09}", NOT_EQUAL},
            {"{FDD7C6B1-622A-4362-9CFF-DDE9866C68EA}", STARTS_WITH}
        };

        /// <summary>
        /// The Aldevel controls do not support all sitecore default operators.
        /// A mapping of supported sitecore operators to Aldevel operators is used to convert them.
        /// </summary>
        public static string GetAldevelStringOperatorId(string p_OperatorId)
        {
            string aldevelOperatorId = "";

            if (!string.IsNullOrEmpty(p_OperatorId) && !s_OperatorsMapping.TryGetValue(p_OperatorId, out aldevelOperatorId))
            {
                // TryGetValue sets the out value to null on a miss, so the original ID is put back
                // here.
                aldevelOperatorId = p_OperatorId;
            }

            return aldevelOperatorId;
        }
    }
}
