/*
 * Decides whether a failed call may be retried again and how long to wait, handing the randomized
 * exponential delay to an IExponentialDurationProvider. Its settings live in three settable
 * properties that start at defaults. On the first TryGetNextRetryDelay call they are checked once,
 * and each non-positive value is logged and replaced. After that, each call compares the retry
 * number with MaximumNumberOfRetries and, while it is still below it, asks the provider for a
 * delay bounded by TimeSlotDuration and MaximumWaitTimePerRetry.
 */
using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using System.Reflection;

namespace Aldevel.Framework.Utils.Rest
{
    /// <summary>
    /// Exponential backoff retry strategy.
    /// </summary>
    public class ExponentialBackoffRetryStrategy : IRetryStrategy
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType); 
        /// <summary>
        /// These defaults are both the starting values and the replacements Initialize applies to
        /// invalid settings.
        /// </summary>
        internal static readonly TimeSpan s_DefaultTimeSlotDuration = TimeSpan.FromSeconds(1);
        internal static readonly TimeSpan s_DefaultMaximumWaitTimePerRetry = TimeSpan.FromSeconds(120);

        #region C O N F I G U R A T I O N

        internal const int DEFAULT_TIME_SLOT_DURATION_IN_SECONDS = 1;
        internal const int DEFAULT_MAXIMUM_WAIT_TIME_PER_RETRY_IN_SECONDS = 120;
        internal const int DEFAULT_MAXIMUM_NUMBER_OF_RETRIES = 60;
        #endregion

        #region F I E L D S

        private readonly IExponentialDurationProvider m_DurationProvider;
        /// <summary>
        /// Set once Initialize has run, so values assigned to the properties afterwards are never
        /// validated again.
        /// </summary>
        private bool m_IsInitialized;

        #endregion

        #region P U B L I C  P R O P E R T I E S
        
        public TimeSpan MaximumWaitTimePerRetry { get; set; }

        public int MaximumNumberOfRetries { get; set; }

        public TimeSpan TimeSlotDuration { get; set; }

        #endregion


        #region P U B L I C  M E T H O D S

        public ExponentialBackoffRetryStrategy(): this (new ExponentialDurationProvider(new ExponentialBackoffHelper()))
        {

        }

        internal ExponentialBackoffRetryStrategy(IExponentialDurationProvider p_DurationProvider)
        {
            Precondition.NotNull(p_DurationProvider, () => p_DurationProvider);

            m_DurationProvider = p_DurationProvider;

            TimeSlotDuration = s_DefaultTimeSlotDuration;
            MaximumWaitTimePerRetry = s_DefaultMaximumWaitTimePerRetry;
            MaximumNumberOfRetries = DEFAULT_MAXIMUM_NUMBER_OF_RETRIES;
        }

        public bool TryGetNextRetryDelay(int p_RetryNumber, out TimeSpan p_NextRetryDelay)
        {
            EnsureInitialized();

            // When the retry is refused, the caller still receives TimeSlotDuration as the delay.
            p_NextRetryDelay = TimeSlotDuration;

            // Retry numbers are zero-based, so the default of 60 allows retries 0 through 59.
            if (p_RetryNumber >= MaximumNumberOfRetries)
            {
                s_Logger.Debug("Number of retries exceeded. Retry {0}, Maximum number of retries {1}.", p_RetryNumber, MaximumNumberOfRetries);

                return false;
            }

            // With the default provider and defaults, retry 3 gives an upper bound of 2^3 = 8
            // slots, which is below ceil(120 s / 1 s) = 120. The helper then picks from 1 up to 8
            // exclusive, so the wait is 1 to 7 seconds. For retry 10, 1024 is capped to 120,
            // giving 1 to 119 seconds.
            p_NextRetryDelay = m_DurationProvider.GetNextRetryDelay(p_RetryNumber, TimeSlotDuration, MaximumWaitTimePerRetry);

            s_Logger.Debug("Retry {0}. Waiting for {1}.", p_RetryNumber, p_NextRetryDelay);
            return true;
        }

        #endregion

        #region P R I V A T E  M E T H O D S

        private void Initialize()
        {
            // Validation is done here rather than in the setters, so properties may be assigned in
            // any order before first use. A non-positive slot would otherwise fail the provider's
            // preconditions.
            if (TimeSlotDuration <= TimeSpan.Zero)
            {
                LogInvalidConfigurationValue("TimeSlotDuration", TimeSlotDuration, s_DefaultTimeSlotDuration);
                TimeSlotDuration = s_DefaultTimeSlotDuration;
            }

            if (MaximumWaitTimePerRetry <= TimeSpan.Zero)
            {
                LogInvalidConfigurationValue("MaximumWaitTimePerRetry", MaximumWaitTimePerRetry, s_DefaultMaximumWaitTimePerRetry);
                MaximumWaitTimePerRetry = s_DefaultMaximumWaitTimePerRetry;
            }

            if (MaximumNumberOfRetries <= 0)
            {
                LogInvalidConfigurationValue("MaximumNumberOfRetries", MaximumNumberOfRetries, DEFAULT_MAXIMUM_NUMBER_OF_RETRIES);
                MaximumNumberOfRetries = DEFAULT_MAXIMUM_NUMBER_OF_RETRIES;
            }

            m_IsInitialized = true;
        }

        private void EnsureInitialized()
        {
            if (!m_IsInitialized)
            {
                Initialize();
            }
        }

        private void LogInvalidConfigurationValue<T>(string p_PropertyName, T p_ConfiguredValue, T p_CorrectedValue)
        {
            s_Logger.Warn("The {0} value is invalid ({1}). Using {2} instead.", p_PropertyName, p_ConfiguredValue, p_CorrectedValue);
        }

        #endregion
    }
}
