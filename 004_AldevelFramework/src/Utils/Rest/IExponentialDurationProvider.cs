/*
 * Internal provider of the delay before a numbered retry, computed from a slot duration and a
 * per-retry maximum.
 */
using System;

namespace Aldevel.Framework.Utils.Rest
{
	internal interface IExponentialDurationProvider
	{
		TimeSpan GetNextRetryDelay(int p_RetryNumber, TimeSpan p_TimeSlotDuration, TimeSpan p_MaximumWaitPerRetry);
	}
}
