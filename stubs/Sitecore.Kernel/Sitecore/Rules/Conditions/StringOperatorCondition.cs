// Stand-in for the host's Sitecore.Rules.Conditions.StringOperatorCondition: a condition comparing strings with the operator item chosen in the rule.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Sitecore.Rules.Conditions
{
    public abstract class StringOperatorCondition<T> : WhenCondition<T> where T : RuleContext
    {
        // The host's string operator items, as the plug-in maps them (AldevelStringOperatorIDs).
        private static readonly Dictionary<string, StringConditionOperator> s_Operators = new Dictionary<string, StringConditionOperator>(StringComparer.OrdinalIgnoreCase)
        {
            { "{10537C58-1684-4CAB-B4C0-40C10907CE31}", StringConditionOperator.Equals },
            { "{537244C2-3A3F-4B81-A6ED-02AF494C0563}", StringConditionOperator.CaseInsensitivelyEquals },
            { "{A6AC5A6B-F409-48B0-ACE7-C3E8C5EC6406}", StringConditionOperator.NotEquals },
            { "{6A7294DF-ECAE-4D5F-A8D2-C69CB1161C09}", StringConditionOperator.NotCaseInsensitivelyEquals },
            { "{2E67477C-440C-4BCA-A358-3D29AED89F47}", StringConditionOperator.Contains },
            { "{FDD7C6B1-622A-4362-9CFF-DDE9866C68EA}", StringConditionOperator.StartsWith },
            { "{22E1F05F-A17A-4D0C-B376-6F7661500F03}", StringConditionOperator.EndsWith },
            { "{F8641C26-EE27-483C-9FEA-35529ECC8541}", StringConditionOperator.MatchesRegularExpression }
        };

        public string OperatorId { get; set; }

        public StringConditionOperator GetOperator()
        {
            StringConditionOperator op;
            return OperatorId != null && s_Operators.TryGetValue(OperatorId, out op) ? op : StringConditionOperator.Unknown;
        }

        public bool Compare(string value0, string value1)
        {
            value0 = value0 ?? "";
            value1 = value1 ?? "";
            switch (GetOperator())
            {
                case StringConditionOperator.Equals: return value0 == value1;
                case StringConditionOperator.CaseInsensitivelyEquals: return string.Equals(value0, value1, StringComparison.OrdinalIgnoreCase);
                case StringConditionOperator.NotEquals: return value0 != value1;
                case StringConditionOperator.NotCaseInsensitivelyEquals: return !string.Equals(value0, value1, StringComparison.OrdinalIgnoreCase);
                case StringConditionOperator.Contains: return value0.IndexOf(value1, StringComparison.OrdinalIgnoreCase) >= 0;
                case StringConditionOperator.StartsWith: return value0.StartsWith(value1, StringComparison.OrdinalIgnoreCase);
                case StringConditionOperator.EndsWith: return value0.EndsWith(value1, StringComparison.OrdinalIgnoreCase);
                case StringConditionOperator.MatchesRegularExpression: return Regex.IsMatch(value0, value1);
                default: return false;
            }
        }
    }
}
