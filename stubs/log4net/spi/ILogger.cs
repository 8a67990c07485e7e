// Stand-in for the host's log4net fork, log4net.spi.ILogger: the low-level logger the plug-in's adapters wrap.
using System;

namespace log4net.spi
{
  public interface ILogger
  {
    string Name { get; }

    bool IsEnabledFor( Level p_Level );

    void Log( string p_CallerFullName, Level p_Level, object p_Message, Exception p_Exception );
  }
}
