/*
 * Tests one part of a retry condition against HTTP retry info.
 */
namespace Aldevel.Framework.Utils.Rest
{
	public interface IHttpWaitAndRetrySubCondition
	{
		bool IsMatching(HttpRetryInfo p_RetryInfo);
	}
}
