// Stand-in for the host's log4net fork, log4net.LogManager: one shared logger per name, the level below which nothing is written, and the log file.
using System;
using System.Collections.Concurrent;
using log4net.spi;

namespace log4net
{
  public static class LogManager
  {
    private static readonly ConcurrentDictionary<string, LogImpl> s_Loggers = new ConcurrentDictionary<string, LogImpl>();

    public static Level Threshold { get; set; } = Level.INFO;

    /// <summary>The file every logger also appends to (the host sets it at its start, in its log folder); none when null.</summary>
    public static string LogFile { get; set; }

    public static ILog GetLogger( string p_Name )
    {
      return s_Loggers.GetOrAdd( p_Name ?? "", p_Key => new LogImpl( p_Key ) );
    }

    public static ILog GetLogger( Type p_Type )
    {
      return GetLogger( p_Type.FullName );
    }
  }
}
