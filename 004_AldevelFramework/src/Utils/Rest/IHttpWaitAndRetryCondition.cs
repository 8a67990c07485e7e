/*
 * Tests whether HTTP retry info matches this retry condition.
 */
namespace Aldevel.Framework.Utils.Rest
{
  public interface IHttpWaitAndRetryCondition
  {
    bool IsMatching(HttpRetryInfo p_RetryInfo);
  }
}
