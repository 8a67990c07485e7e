/*
 * Splits the time left until a license's expiration date into whole years and leftover days,
 * counting a year as 365 days, and flags the license as expired.
 */
using System;

namespace Aldevel.SearchProvider.Licensing
{
    public class LicenseExpirationDelay
    {
        private const int NUMBER_OF_DAYS_IN_ONE_YEAR = 365;

        public int Years { get; private set; }

        public int Days { get; private set; }

        public bool IsExpired { get; private set; }

        public LicenseExpirationDelay( DateTime p_LicenseExpirationDate )
        {
            
            TimeSpan expirationDelatime =  p_LicenseExpirationDate.Date.ToUniversalTime() - DateTime.UtcNow.Date;
            // For example, 400 days left gives Years 1 and Days 35.
            Years           = expirationDelatime.Days / NUMBER_OF_DAYS_IN_ONE_YEAR;
            Days            = expirationDelatime.Days % NUMBER_OF_DAYS_IN_ONE_YEAR;
            // Any remaining span shorter than one whole day counts as expired. For example, 10
            // days past expiry gives Days -10, which is negated below to 10.
            IsExpired       = !( expirationDelatime > TimeSpan.Zero ) || expirationDelatime.Days < 1;
            if( IsExpired )
            {
                Years = -Years;
                Days  = -Days;
            }
        }
    }
}
