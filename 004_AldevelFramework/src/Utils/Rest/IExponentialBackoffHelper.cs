/*
 * Internal steps of exponential backoff: the slot-range upper bound for a retry number, the
 * effective slot count from that bound, and a duration capped by a maximum.
 */
using System;

namespace Aldevel.Framework.Utils.Rest
{
	internal interface IExponentialBackoffHelper
	{
		int ComputeTimeSlotsRangeUpperBound(int p_RetryNumber);
		int ComputeEffectiveNumberOfTimeSlots(int p_TimeSlotsUpperBound);

		TimeSpan ComputeDuration(int p_NumberOfTimeSlots, TimeSpan p_TimeSlotDuration, TimeSpan p_MaximumWaitDuration);
	}
}
