using System;

namespace Aldevel.CloudPlatformClientBase.Exceptions
{
  /// <summary>
  /// Exception that should be thrown when a call made through the CloudPlaformClient 
  /// does not have a correct token.
  /// </summary>
  public class UnauthorizedCallException : AldevelCloudPlatformException
  {
    /// <summary>
    /// Initialize a new instance of the <see cref="UnauthorizedCallException"/> class.
    /// </summary>
    /// <param name="p_Message">The message.</param>
    /// <param name="p_Exception">The exception.</param>
    public UnauthorizedCallException(string p_Message, Exception p_Exception) : base(p_Message, p_Exception) { }
  }
}
