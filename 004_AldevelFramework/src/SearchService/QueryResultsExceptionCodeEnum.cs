/*
 * Error codes a search query result can report, covering syntax and field errors as well as
 * mirror, security, license, session and indexing failures. Every member has an explicit value, so
 * the codes keep their numbers even if members are reordered; the next unused number is 37.
 */
namespace Aldevel.Framework.SearchService
{
  public enum QueryResultsExceptionCodeEnum
  {
    /// <summary>
    /// NoException is 0, which is also the default value of any unset field of this enum type.
    /// </summary>
    NoException = 0,
    InvalidSyntax = 1,
    InvalidCustomField = 2,
    InvalidDate = 3,
    InvalidExactPhrase = 4,
    InvalidDateOp = 5,
    InvalidNear = 6,
    InvalidWeightedNear = 7,
    InvalidTerm = 8,
    TooManyTerms = 9,
    WildcardTooGeneral = 10,
    InvalidSortField = 11,
    InvalidSmallStringOperator = 12,
    RequestedResultsMax = 13,
    AggregatedMirrorDead = 14,
    AggregatedMirrorQueryTimeOut = 15,
    AggregatedMirrorInvalidBuildNumber = 16,
    AggregatedMirrorCannotConnect = 17,
    NotEnoughLeadingCharsWildcard = 18,
    SecurityInverterNotFound = 19,
    SecurityInverterAccessDenied = 20,
    AggregatedMirrorCannotImpersonate = 21,
    Unexpected = 22,
    AccessDenied = 23,
    SuperUserTokenInvalid = 24,
    SuperUserTokenExpired = 25,
    LicenseQueriesExpired = 26,
    LicenseSuperUserTokenNotSupported = 27,
    InvalidSession = 28,
    SearchDisabled = 29,
    InvalidDocument = 30,
    NotAllowedInReadOnlyMode = 31,
    TaggingIsDisabled = 32,
    TaggingNotAllowed = 33,
    IndexNotStarted = 34,
    InvalidCustomEvaluatorSyntax = 35,
    UnknownCustomEvaluatorFunction = 36,
  }
}
