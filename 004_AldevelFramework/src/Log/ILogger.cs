using System;
using System.Runtime.CompilerServices;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Log
{
  /// <summary>
  /// This interface allows us to construct logger implementations to use with the Aldevel.Framework.
  /// </summary>
  public interface ILogger
  {
    /// <summary>
    /// Returns true if debug level is enabled for this logger.
    /// </summary>
    bool IsDebugEnabled { get; }

    /// <summary>
    /// Returns true if error level is enabled for this logger.
    /// </summary>
    bool IsErrorEnabled { get; }

    /// <summary>
    /// Returns true if info level is enabled for this logger.
    /// </summary>
    bool IsInfoEnabled { get; }

    /// <summary>
    /// Returns true if trace level is enabled for this logger.
    /// </summary>
    bool IsTraceEnabled { get; }

    /// <summary>
    /// Returns true if verbose level is enabled for this logger.
    /// </summary>
    bool IsVerboseEnabled { get; }

    /// <summary>
    /// Returns true if warn level is enabled for this logger.
    /// </summary>
    bool IsWarnEnabled { get; }

    /// <summary>
    /// Log a message at debug level.
    /// </summary>
    void Debug( string p_Message );

    /// <summary>
    /// Log a message at debug level.
    /// </summary>
    void Debug( string p_Message, Exception p_Exception );

    /// <summary>
    /// Log a formatted message at debug level.
    /// </summary>
    [StringFormatMethod( "p_Format" )]
    void Debug( string p_Format, object p_Arg );

    /// <summary>
    /// Log a formatted message at debug level.
    /// </summary>
    [StringFormatMethod( "p_Format" )]
    void Debug( string p_Format, object p_Arg1, object p_Arg2 );

    /// <summary>
    /// Log a formatted message at debug level.
    /// </summary>
    [StringFormatMethod( "p_Format" )]
    void Debug( string p_Format, object p_Arg1, object p_Arg2, object p_Arg3 );

    /// <summary>
    /// Log a formatted message at debug level.
    /// </summary>
    [StringFormatMethod( "p_Format" )]
    void Debug( string p_Format, params object[] p_Args );

    /// <summary>
    /// Log a message at error level.
    /// </summary>
    void Error( string p_Message );

    /// <summary>
    /// Log a message at error level.
    /// </summary>
    void Error( string p_Message, Exception p_Exception );

    /// <summary>
    /// Log a formatted message at error level.
    /// </summary>
    [StringFormatMethod( "p_Format" )]
    void Error( string p_Format, object p_Arg );

    /// <summary>
    /// Log a formatted message at error level.
    /// </summary>
    [StringFormatMethod( "p_Format" )]
    void Error( string p_Format, object p_Arg1, object p_Arg2 );

    /// <summary>
    /// Log a formatted message at error level.
    /// </summary>
    [StringFormatMethod( "p_Format" )]
    void Error( string p_Format, object p_Arg1, object p_Arg2, object p_Arg3 );

    /// <summary>
    /// Log a formatted message at error level.
    /// </summary>
    [StringFormatMethod( "p_Format" )]
    void Error( string p_Format, params object[] p_Args );

    /// <summary>
    /// Log a message at info level.
    /// </summary>
    void Info( string p_Message );

    /// <summary>
    /// Log a message at info level.
    /// </summary>
    void Info( string p_Message, Exception p_Exception );

    /// <summary>
    /// Log a formatted message at info level.
    /// </summary>
    [StringFormatMethod( "p_Format" )]
    void Info( string p_Format, object p_Arg );

    /// <summary>
    /// Log a formatted message at info level.
    /// </summary>
    [StringFormatMethod( "p_Format" )]
    void Info( string p_Format, object p_Arg1, object p_Arg2 );

    /// <summary>
    /// Log a formatted message at info level.
    /// </summary>
    [StringFormatMethod( "p_Format" )]
    void Info( string p_Format, object p_Arg1, object p_Arg2, object p_Arg3 );

    /// <summary>
    /// Log a formatted message at info level.
    /// </summary>
    [StringFormatMethod( "p_Format" )]
    void Info( string p_Format, params object[] p_Args );

    /// <summary>
    /// Log a message at trace level.
    /// </summary>
    void Trace( string p_Message );

    /// <summary>
    /// Log a message at trace level.
    /// </summary>
    void Trace( string p_Message, Exception p_Exception );

    /// <summary>
    /// Log a formatted message at trace level.
    /// </summary>
    [StringFormatMethod( "p_Format" )]
    void Trace( string p_Format, object p_Arg );

    /// <summary>
    /// Log a formatted message at trace level.
    /// </summary>
    [StringFormatMethod( "p_Format" )]
    void Trace( string p_Format, object p_Arg1, object p_Arg2 );

    /// <summary>
    /// Log a formatted message at trace level.
    /// </summary>
    [StringFormatMethod( "p_Format" )]
    void Trace( string p_Format, object p_Arg1, object p_Arg2, object p_Arg3 );

    /// <summary>
    /// Log a formatted message at trace level.
    /// </summary>
    [StringFormatMethod( "p_Format" )]
    void Trace( string p_Format, params object[] p_Args );

    /// <summary>
    /// Log (trace level) that this method was entered.
    /// </summary>
    void TraceEntering( [CallerMemberName] string p_MethodName = "" );

    /// <summary>
    /// Log (trace level) that this method was exited.
    /// </summary>
    void TraceExiting( [CallerMemberName] string p_MethodName = "" );

    /// <summary>
    /// Log a message at verbose level.
    /// </summary>
    void Verbose( string p_Message );

    /// <summary>
    /// Log a message at verbose level.
    /// </summary>
    void Verbose( string p_Message, Exception p_Exception );

    /// <summary>
    /// Log a formatted message at verbose level.
    /// </summary>
    [StringFormatMethod( "p_Format" )]
    void Verbose( string p_Format, object p_Arg );

    /// <summary>
    /// Log a formatted message at verbose level.
    /// </summary>
    [StringFormatMethod( "p_Format" )]
    void Verbose( string p_Format, object p_Arg1, object p_Arg2 );
    
    /// <summary>
    /// Log a formatted message at verbose level.
    /// </summary>
    [StringFormatMethod( "p_Format" )]
    void Verbose( string p_Format, object p_Arg1, object p_Arg2, object p_Arg3 );

    /// <summary>
    /// Log a formatted message at verbose level.
    /// </summary>
    [StringFormatMethod( "p_Format" )]
    void Verbose( string p_Format, params object[] p_Args );

    /// <summary>
    /// Log a message at warn level.
    /// </summary>
    void Warn( string p_Message );

    /// <summary>
    /// Log a message at warn level.
    /// </summary>
    void Warn( string p_Message, Exception p_Exception );

    /// <summary>
    /// Log a formatted message at warn level.
    /// </summary>
    [StringFormatMethod( "p_Format" )]
    void Warn( string p_Format, object p_Arg );

    /// <summary>
    /// Log a formatted message at warn level.
    /// </summary>
    [StringFormatMethod( "p_Format" )]
    void Warn( string p_Format, object p_Arg1, object p_Arg2 );

    /// <summary>
    /// Log a formatted message at warn level.
    /// </summary>
    [StringFormatMethod( "p_Format" )]
    void Warn( string p_Format, object p_Arg1, object p_Arg2, object p_Arg3 );

    /// <summary>
    /// Log a formatted message at warn level.
    /// </summary>
    [StringFormatMethod( "p_Format" )]
    void Warn( string p_Format, params object[] p_Args );
  }
}
