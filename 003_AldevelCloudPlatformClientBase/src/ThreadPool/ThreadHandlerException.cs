using System;

namespace Aldevel.CloudPlatformClientBase.ThreadPool
{
  /// <summary>
  /// public class that extends exception
  /// </summary>
  public class ThreadHandlerException : Exception
  {
    #region .Ctors

    /// <summary>
    /// Thread exception constructor
    /// </summary>
    /// <param name="p_Message">Exception message</param>
    public ThreadHandlerException(string p_Message) : base(p_Message)
    {
    }

    /// <summary>
    /// Thread exception constructor
    /// </summary>
    /// <param name="p_Message">Exception message</param>
    /// <param name="p_Exception">Exception</param>
    public ThreadHandlerException(string p_Message, Exception p_Exception) : base(p_Message, p_Exception)
    {
    }

    /// <summary>
    /// Thread exception constructor
    /// </summary>
    public ThreadHandlerException()
    {
    }

    #endregion
  }
}
