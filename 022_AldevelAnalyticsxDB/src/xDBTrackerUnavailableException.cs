using System;

namespace Aldevel.Analytics.xDB
{
  /// <summary>
  /// Exception raised when an xDB Tracker cannot be resolved.
  /// </summary>
  public class xDBTrackerUnavailableException : Exception
  {
    /// <summary>
    /// The same fixed text is used for every instance; no other message can be given.
    /// </summary>
    private const string DEFAULT_MESSAGE = "Could not create the Default xDB tracker. xDB will be disabled.";


    /// <summary>
    ///   <see cref="xDBTrackerUnavailableException"/> is made to signal that Sitecore xDB tracker has been unavailable and that an unavailable
    ///   tracker wrapper has been returned.
    /// </summary>
    public xDBTrackerUnavailableException() : base( DEFAULT_MESSAGE )
    {
    }
  }
}
