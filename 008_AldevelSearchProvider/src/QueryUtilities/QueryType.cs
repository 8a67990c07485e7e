/*
 * Comparison kinds a query condition can use, from equality and substring checks to ranges and
 * fuzzy, regex, wildcard and phonetic matching.
 */
using System;

namespace Aldevel.SearchProvider.QueryUtilities
{
  public enum QueryType
  {
    Equal,
    ExactMatch,
    NotEquals,
    Contains,
    StartsWith,
    EndsWith,
    LessThan,
    LessThanOrEqual,
    GreaterThan,
    GreaterThanOrEqual,
    EmptyFieldValue,
    EmptyField,
    Range,
    FuzzyMatch,
    RegexMatch,
    WildCardMatch,
    PhoneticMatch
  }
}
