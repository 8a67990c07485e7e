// Stand-in for the host's Sitecore.Rules.Conditions.StringConditionOperator: the string comparisons of a rule.
namespace Sitecore.Rules.Conditions
{
    public enum StringConditionOperator
    {
        Unknown,
        Equals,
        CaseInsensitivelyEquals,
        NotEquals,
        NotCaseInsensitivelyEquals,
        Contains,
        StartsWith,
        EndsWith,
        MatchesRegularExpression,
        Like,
        NotLike,
        NotEqual = NotEquals
    }
}
