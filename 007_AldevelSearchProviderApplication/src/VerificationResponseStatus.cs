/*
 * The outcome of a verification check. default(VerificationResponseStatus) is Success, the first
 * member, not None.
 */
namespace Aldevel.SearchProvider.Applications
{
    public enum VerificationResponseStatus
    {
        Success,
        Warning,
        Failure,
		None
    }
}
