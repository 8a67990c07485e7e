using System;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Utils.Rest
{
    /// <summary>
    /// Turns a retry number into a random delay: up to 2^n slots, capped at the number of slots
    /// that fit in the maximum wait.
    /// </summary>
    internal class ExponentialDurationProvider : IExponentialDurationProvider
    {
        private readonly IExponentialBackoffHelper m_Helper;

        internal ExponentialDurationProvider(IExponentialBackoffHelper p_Helper)
        {
            Precondition.NotNull(p_Helper, () => p_Helper);

            m_Helper = p_Helper;
        }

        /// <param name="p_RetryNumber">The number of times the operation has been retried. Must be greater than or equal to zero.</param>
        /// <param name="p_TimeSlotDuration">The basic time slot duration to consider. Must be greater than <see cref="TimeSpan.Zero"/>.</param>
        /// <param name="p_MaximumWaitPerRetry">The maximum wait time allowed between 2 retries. Must be greater than <see cref="TimeSpan.Zero"/>.</param>
        /// <returns>The time slot duration multiplied by an exponential amount whose rising rate is affected by p_RetryNumber. The result will not exceed <paramref name="p_MaximumWaitPerRetry"/>.</returns>
        public TimeSpan GetNextRetryDelay(int p_RetryNumber, TimeSpan p_TimeSlotDuration, TimeSpan p_MaximumWaitPerRetry)
        {
            Precondition.IsTrue(p_RetryNumber >= 0, "p_RetryNumber must be greater than or equal to zero.");
            Precondition.IsTrue(p_TimeSlotDuration > TimeSpan.Zero, "p_TimeSlotDuration must be greater than zero.");
            Precondition.IsTrue(p_MaximumWaitPerRetry > TimeSpan.Zero, "p_MaximumWaitPerRetry must be greater than zero.");

            // Rounded up so that the cap covers the whole maximum wait. For example, 120 s with 1
            // s slots gives 120, and 10 s with 3 s slots gives 4.
            int l_MaximumNumberOfConsideredTimeSlots = (int)Math.Ceiling(p_MaximumWaitPerRetry.TotalMilliseconds / p_TimeSlotDuration.TotalMilliseconds);

            int l_TimeSlotsUpperBound = m_Helper.ComputeTimeSlotsRangeUpperBound(p_RetryNumber);

            // Example with 1 s slots and a 120 s cap: retry 10 gives min(1024, 120) = 120, so 1 to
            // 119 slots are drawn, a 1 to 119 s wait.
            l_TimeSlotsUpperBound = Math.Min(l_TimeSlotsUpperBound, l_MaximumNumberOfConsideredTimeSlots);

            int l_EffectiveNumberOfTimeSlots = m_Helper.ComputeEffectiveNumberOfTimeSlots(l_TimeSlotsUpperBound);

            // ComputeDuration clamps again to the maximum, so rounding up the slot cap can never
            // exceed it.
            return m_Helper.ComputeDuration(l_EffectiveNumberOfTimeSlots, p_TimeSlotDuration, p_MaximumWaitPerRetry);
        }
    }
}
