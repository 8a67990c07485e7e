using System;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Utils.Rest
{
    /// <summary>
    /// Provides methods to manipulate time intervals.
    /// </summary>
    internal class ExponentialBackoffHelper : IExponentialBackoffHelper
    {
        /// <summary>
        /// Source of randomness, injectable so tests can fix the drawn slot count.
        /// </summary>
        private readonly IRandom m_Random;

        public ExponentialBackoffHelper() : this(new RandomWrapper()) { }

        internal ExponentialBackoffHelper(IRandom p_Random)
        {
            Precondition.NotNull(p_Random, () => p_Random);

            m_Random = p_Random;
        }

        /// <param name="p_NumberOfTimeSlots">The number of time slots to wait for. Must be greater than zero.</param>
        /// <param name="p_TimeSlotDuration">The duration of one time slot. Must be greater than <see cref="TimeSpan.Zero"/>.</param>
        /// <param name="p_MaximumWaitDuration">The maximal wait time. Must be greater than <see cref="TimeSpan.Zero"/>.</param>
        /// <returns>p_NumberOfTimeSlots * p_TimeSlotDuration, or p_MaximumWaitDuration if the total duration exceeds the maximum wait duration.</returns>
        public TimeSpan ComputeDuration(int p_NumberOfTimeSlots, TimeSpan p_TimeSlotDuration, TimeSpan p_MaximumWaitDuration)
        {
            Precondition.IsTrue(p_NumberOfTimeSlots > 0, "p_NumberOfTimeSlots must be greater than zero.");
            Precondition.IsTrue(p_TimeSlotDuration > TimeSpan.Zero, "p_TimeSlotDuration must be greater than zero.");
            Precondition.IsTrue(p_MaximumWaitDuration > TimeSpan.Zero, "p_MaximumWaitDuration must be greater than zero.");

            // Milliseconds are truncated to whole numbers before multiplying. Example: 1000 ms x 7
            // slots = 7000 ms, capped at the maximum, e.g. 120000 ms.
            return TimeSpan.FromMilliseconds(
                Math.Min((long)p_TimeSlotDuration.TotalMilliseconds * p_NumberOfTimeSlots, (long)p_MaximumWaitDuration.TotalMilliseconds));
        }

        /// <param name="p_TimeSlotsUpperBound">The upper bound for the range of time slots. Must be greater than zero.</param>
        /// <returns>Random number between 1 (inclusive) and upper bound of considered time slots (exclusive).</returns>
        public int ComputeEffectiveNumberOfTimeSlots(int p_TimeSlotsUpperBound)
        {
            Precondition.IsTrue(p_TimeSlotsUpperBound > 0, "p_TimeSlotsUpperBound must be greater than zero.");

            // Random.Next treats the upper bound as exclusive, except that Next(1, 1) returns 1.
            // So bound 1 or 2 always gives 1 slot, and bound 8 gives 1 to 7 slots.
            return m_Random.Next(1, p_TimeSlotsUpperBound);
        }

        /// <param name="p_RetryNumber">The current retry number. Must be greater than or equal to zero.</param>
        /// <returns>The number of time slots to consider when using an exponential backoff algorithm.</returns>
        public int ComputeTimeSlotsRangeUpperBound(int p_RetryNumber)
        {
            Precondition.IsTrue(p_RetryNumber >= 0, "p_RetryNumber must be greater than or equal to zero.");

            // Doubles with each retry: retry 0 gives 1, retry 3 gives 8, retry 10 gives 1024.
            double l_RawResult = Math.Pow(2, p_RetryNumber);

            // Large retry numbers would overflow int, so the double result is clamped to
            // int.MaxValue before the cast.
            return (int)Math.Min(int.MaxValue, l_RawResult);
        }
    }
}
