using System;

namespace Aldevel.Analytics.xDB
{
    /// <summary>
    /// Exception thrown when the xDB tracker is unavailable, as its creation failed.
    /// </summary>
    public class xDBTrackerUnavailableException : Exception
    {
        private const String DEFAULT_MESSAGE = "Could not create the Default xDB tracker. xDB will be disabled.";

        public xDBTrackerUnavailableException()
            : base(DEFAULT_MESSAGE)
        {
        
        }
    }
}
