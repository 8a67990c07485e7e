// Stand-in for the host's log4net fork, log4net.ILog: the high-level logger (the called members only).
using System;

namespace log4net
{
  public interface ILog
  {
    spi.ILogger Logger { get; }

    void Debug( object p_Message );

    void Debug( object p_Message, Exception p_Exception );

    void Info( object p_Message );

    void Info( object p_Message, Exception p_Exception );

    void Warn( object p_Message );

    void Warn( object p_Message, Exception p_Exception );

    void Error( object p_Message );

    void Error( object p_Message, Exception p_Exception );
  }
}
