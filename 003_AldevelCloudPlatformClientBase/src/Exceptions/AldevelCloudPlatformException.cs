using System;

namespace Aldevel.CloudPlatformClientBase.Exceptions
{
  /// <summary>
  /// CAS base exception class
  /// </summary>
  public class AldevelCloudPlatformException : Exception
  {
    #region .Ctors

    /// <summary>
    /// Aldevel Cloud Platform exception constructor
    /// </summary>
    /// <param name="p_Message">Exception message</param>
    public AldevelCloudPlatformException(string p_Message) : base(p_Message)
    {
    }

    /// <summary>
    /// Aldevel Cloud Platform exception constructor
    /// </summary>
    /// <param name="p_Message">Exception message</param>
    /// <param name="p_Exception">Exception</param>
    public AldevelCloudPlatformException(string p_Message, Exception p_Exception) : base(p_Message, p_Exception)
    {
    }

    /// <summary>
    /// Aldevel Cloud Platform exception constructor
    /// </summary>
    public AldevelCloudPlatformException() : base()
    {
    }

    #endregion
  }
}
