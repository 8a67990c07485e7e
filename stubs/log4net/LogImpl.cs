// Stand-in for the host's log4net fork, log4net.LogImpl: the one logger class, writing the enabled levels plainly to standard error and to the log file, once the host has set one.
using System;
using System.IO;
using log4net.spi;

namespace log4net
{
  public class LogImpl : ILog, spi.ILogger
  {
    private static readonly object s_WriteLock = new object();

    public LogImpl( string p_Name )
    {
      Name = p_Name;
    }

    public string Name { get; }

    public spi.ILogger Logger => this;

    public bool IsEnabledFor( Level p_Level )
    {
      return p_Level != null && p_Level.Value >= LogManager.Threshold.Value;
    }

    /// <summary>
    /// Unlike log4net, which uses the caller's name to find where the call was made, this stub
    /// ignores it; the Debug to Error methods pass null for it.
    /// </summary>
    public void Log( string p_CallerFullName, Level p_Level, object p_Message, Exception p_Exception )
    {
      if( !IsEnabledFor( p_Level ) ) {
        return;
      }
      string entry = string.Format( "{0:yyyy-MM-dd HH:mm:ss,fff} {1} {2} - {3}", DateTime.Now, p_Level.Name, Name, p_Message ) + Environment.NewLine
        + ( p_Exception != null ? p_Exception + Environment.NewLine : "" );
      lock( s_WriteLock ) {
        Console.Error.Write( entry );
        if( LogManager.LogFile != null ) {
          File.AppendAllText( LogManager.LogFile, entry );
        }
      }
    }

    public void Debug( object p_Message ) => Log( null, Level.DEBUG, p_Message, null );

    public void Debug( object p_Message, Exception p_Exception ) => Log( null, Level.DEBUG, p_Message, p_Exception );

    public void Info( object p_Message ) => Log( null, Level.INFO, p_Message, null );

    public void Info( object p_Message, Exception p_Exception ) => Log( null, Level.INFO, p_Message, p_Exception );

    public void Warn( object p_Message ) => Log( null, Level.WARN, p_Message, null );

    public void Warn( object p_Message, Exception p_Exception ) => Log( null, Level.WARN, p_Message, p_Exception );

    public void Error( object p_Message ) => Log( null, Level.ERROR, p_Message, null );

    public void Error( object p_Message, Exception p_Exception ) => Log( null, Level.ERROR, p_Message, p_Exception );
  }
}
