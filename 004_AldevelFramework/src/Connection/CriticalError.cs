using System;

namespace Aldevel.Framework.Connection
{
  /// <summary>   Represents a critical error to be stored and displayed. </summary>
  public class CriticalError
  {
    public string ErrorCode { get; set; }
    public string FriendlyErrorMessage { get; set; }
    /// <summary>
    /// Compared against DateTime.UtcNow, so it must be stored in UTC.
    /// </summary>
    public DateTime LastOccurrence { get; set; }
  }
}
