namespace Aldevel.UI.Core.Rules.QueryNodes
{
    /// <summary>
    /// The comparison a field node applies to its field.
    /// </summary>
    public enum QueryNodeOperator
    {
        Unknown,
        Equal,
        NotEqual,
        ExactMatch,
        WildcardMatch,
        FuzzyMatch,
        RegexMatch,
        GreaterThan,
        GreaterThanOrEqual,
        LessThan,
        LessThanOrEqual,
        Or
    }
}
