/*
 * Adapts a log4net logger to the framework's ILogger interface with one method group per level:
 * Debug, Error, Info, Trace, Verbose and Warn. Each overload ends in a single Log call on the
 * wrapped logger, passing this type's name as the caller marker, the level, the message and an
 * optional exception. Messages are passed unchanged, with no request context added. The format
 * overloads test the level first and skip String.Format when it is off, while the plain-message
 * overloads leave that decision to the wrapped logger.
 */
using System;
using System.Runtime.CompilerServices;
using Aldevel.Framework.CNL;

using log4net.spi;

namespace Aldevel.Framework.Log
{
  public class Log4NetLogger : ILogger
  {
    /// <summary>
    /// For a non-generic type, ToString gives its namespace-qualified name. log4net uses this value
    /// to skip this wrapper's frames when it works out the caller's location.
    /// </summary>
    private static readonly string s_ThisDeclaringTypeName = typeof( Log4NetLogger ).ToString();
    /// <summary>
    /// Held exactly as given to the constructor.
    /// </summary>
    private readonly log4net.spi.ILogger m_WrappedLogger;

    /// <summary>
    /// No null check is made here, so a null logger only shows up as a NullReferenceException on
    /// the first property read or log call.
    /// </summary>
    public Log4NetLogger( log4net.spi.ILogger p_WrappedLog4NetLogger )
    {
      m_WrappedLogger = p_WrappedLog4NetLogger;
    }

    #region ILogger

    /// <summary>
    /// The level properties query the wrapped logger on each read, and nothing is cached in this
    /// class.
    /// </summary>
    public bool IsDebugEnabled
    {
      get
      {
        return m_WrappedLogger.IsEnabledFor( Level.DEBUG );
      }
    }

    public bool IsErrorEnabled
    {
      get
      {
        return m_WrappedLogger.IsEnabledFor( Level.ERROR );
      }
    }

    public bool IsInfoEnabled
    {
      get
      {
        return m_WrappedLogger.IsEnabledFor( Level.INFO );
      }
    }

    public bool IsTraceEnabled
    {
      get
      {
        return m_WrappedLogger.IsEnabledFor( Level.TRACE );
      }
    }

    public bool IsVerboseEnabled
    {
      get
      {
        return m_WrappedLogger.IsEnabledFor( Level.VERBOSE );
      }
    }

    public bool IsWarnEnabled
    {
      get
      {
        return m_WrappedLogger.IsEnabledFor( Level.WARN );
      }
    }

    /// <summary>
    /// Plain messages are passed on even if DEBUG is off. The caller has already paid for building
    /// the string, and filtering is left to the wrapped logger.
    /// </summary>
    public void Debug( string p_Message )
    {
      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.DEBUG, p_Message, null );
    }

    /// <summary>
    /// A null exception is passed on as null, which makes the call identical to the one-argument
    /// overload.
    /// </summary>
    public void Debug( string p_Message, Exception p_Exception )
    {
      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.DEBUG, p_Message, p_Exception );
    }

    /// <summary>
    /// The level test comes first so that a disabled level never pays for String.Format. With debug
    /// off, Debug("Item {0}", id) returns without formatting id. A format index beyond the given
    /// arguments makes String.Format throw FormatException, but only when the level is on.
    /// </summary>
    public void Debug( string p_Format, object p_Arg )
    {
      if( !IsDebugEnabled )
        return;

      string message = String.Format( p_Format, p_Arg );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.DEBUG, message, null );
    }

    public void Debug( string p_Format, object p_Arg1, object p_Arg2 )
    {
      if( !IsDebugEnabled )
        return;

      string message = String.Format( p_Format, p_Arg1, p_Arg2 );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.DEBUG, message, null );
    }

    public void Debug( string p_Format, object p_Arg1, object p_Arg2, object p_Arg3 )
    {
      if( !IsDebugEnabled )
        return;

      string message = String.Format( p_Format, p_Arg1, p_Arg2, p_Arg3 );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.DEBUG, message, null );
    }

    /// <summary>
    /// The params form takes the argument array as it is. If the array itself is null, for example
    /// Debug("x", (object[])null), String.Format throws ArgumentNullException, but only when debug
    /// is enabled.
    /// </summary>
    public void Debug( string p_Format, params object[] p_Args )
    {
      if( !IsDebugEnabled )
        return;

      string message = String.Format( p_Format, p_Args );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.DEBUG, message, null );
    }

    /// <summary>
    /// The Error group repeats the Debug pattern, using Level.ERROR and IsErrorEnabled.
    /// </summary>
    public void Error( string p_Message )
    {
      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.ERROR, p_Message, null );
    }

    public void Error( string p_Message, Exception p_Exception )
    {
      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.ERROR, p_Message, p_Exception );
    }

    public void Error( string p_Format, object p_Arg )
    {
      if( !IsErrorEnabled )
        return;

      string message = String.Format( p_Format, p_Arg );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.ERROR, message, null );
    }

    public void Error( string p_Format, object p_Arg1, object p_Arg2 )
    {
      if( !IsErrorEnabled )
        return;

      string message = String.Format( p_Format, p_Arg1, p_Arg2 );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.ERROR, message, null );
    }
    public void Error( string p_Format, object p_Arg1, object p_Arg2, object p_Arg3 )
    {
      if( !IsErrorEnabled )
        return;

      string message = String.Format( p_Format, p_Arg1, p_Arg2, p_Arg3 );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.ERROR, message, null );
    }

    public void Error( string p_Format, params object[] p_Args )
    {
      if( !IsErrorEnabled )
        return;

      string message = String.Format( p_Format, p_Args );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.ERROR, message, null );
    }

    /// <summary>
    /// The Info group repeats the Debug pattern, using Level.INFO and IsInfoEnabled.
    /// </summary>
    public void Info( string p_Message )
    {
      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.INFO, p_Message, null );
    }

    public void Info( string p_Message, Exception p_Exception )
    {
      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.INFO, p_Message, p_Exception );
    }

    public void Info( string p_Format, object p_Arg )
    {
      if( !IsInfoEnabled )
        return;

      string message = String.Format( p_Format, p_Arg );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.INFO, message, null );
    }

    public void Info( string p_Format, object p_Arg1, object p_Arg2 )
    {
      if( !IsInfoEnabled )
        return;

      string message = String.Format( p_Format, p_Arg1, p_Arg2 );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.INFO, message, null );
    }

    public void Info( string p_Format, object p_Arg1, object p_Arg2, object p_Arg3 )
    {
      if( !IsInfoEnabled )
        return;

      string message = String.Format( p_Format, p_Arg1, p_Arg2, p_Arg3 );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.INFO, message, null );
    }

    public void Info( string p_Format, params object[] p_Args )
    {
      if( !IsInfoEnabled )
        return;

      string message = String.Format( p_Format, p_Args );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.INFO, message, null );
    }

    /// <summary>
    /// The Trace group repeats the Debug pattern, using Level.TRACE and IsTraceEnabled, and is also
    /// the target of TraceEntering and TraceExiting.
    /// </summary>
    public void Trace( string p_Message )
    {
      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.TRACE, p_Message, null );
    }

    public void Trace( string p_Message, Exception p_Exception )
    {
      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.TRACE, p_Message, p_Exception );
    }

    public void Trace( string p_Format, object p_Arg )
    {
      if( !IsTraceEnabled )
        return;

      string message = String.Format( p_Format, p_Arg );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.TRACE, message, null );
    }


    public void Trace( string p_Format, object p_Arg1, object p_Arg2 )
    {
      if( !IsTraceEnabled )
        return;

      string message = String.Format( p_Format, p_Arg1, p_Arg2 );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.TRACE, message, null );
    }

    public void Trace( string p_Format, object p_Arg1, object p_Arg2, object p_Arg3 )
    {
      if( !IsTraceEnabled )
        return;

      string message = String.Format( p_Format, p_Arg1, p_Arg2, p_Arg3 );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.TRACE, message, null );
    }

    public void Trace( string p_Format, params object[] p_Args )
    {
      if( !IsTraceEnabled )
        return;

      string message = String.Format( p_Format, p_Args );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.TRACE, message, null );
    }

    /// <summary>
    /// The compiler fills in the calling member's name through CallerMemberName, so a call from
    /// Load logs "Entering Load". Because it goes through Trace(string, object), nothing is
    /// formatted when trace is off.
    /// </summary>
    public void TraceEntering( [CallerMemberName] string p_MethodName = "" )
    {
      Trace( "Entering {0}", p_MethodName );
    }

    /// <summary>
    /// Pairs with TraceEntering. Nothing here checks that entering and exiting calls are balanced.
    /// </summary>
    public void TraceExiting( [CallerMemberName] string p_MethodName = "" )
    {
      Trace( "Exiting {0}", p_MethodName );
    }

    /// <summary>
    /// The Verbose group repeats the Debug pattern, using Level.VERBOSE and IsVerboseEnabled.
    /// </summary>
    public void Verbose( string p_Message )
    {
      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.VERBOSE, p_Message, null );
    }

    public void Verbose( string p_Message, Exception p_Exception )
    {
      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.VERBOSE, p_Message, p_Exception );
    }

    public void Verbose( string p_Format, object p_Arg )
    {
      if( !IsVerboseEnabled )
        return;

      string message = String.Format( p_Format, p_Arg );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.VERBOSE, message, null );
    }

    public void Verbose( string p_Format, object p_Arg1, object p_Arg2 )
    {
      if( !IsVerboseEnabled )
        return;

      string message = String.Format( p_Format, p_Arg1, p_Arg2 );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.VERBOSE, message, null );
    }

    public void Verbose( string p_Format, object p_Arg1, object p_Arg2, object p_Arg3 )
    {
      if( !IsVerboseEnabled )
        return;

      string message = String.Format( p_Format, p_Arg1, p_Arg2, p_Arg3 );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.VERBOSE, message, null );
    }

    public void Verbose( string p_Format, params object[] p_Args )
    {
      if( !IsVerboseEnabled )
        return;

      string message = String.Format( p_Format, p_Args );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.VERBOSE, message, null );
    }

    /// <summary>
    /// The Warn group repeats the Debug pattern, using Level.WARN and IsWarnEnabled.
    /// </summary>
    public void Warn( string p_Message )
    {
      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.WARN, p_Message, null );
    }

    public void Warn( string p_Message, Exception p_Exception )
    {
      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.WARN, p_Message, p_Exception );
    }

    public void Warn( string p_Format, object p_Arg )
    {
      if( !IsWarnEnabled )
        return;

      string message = String.Format( p_Format, p_Arg );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.WARN, message, null );
    }


    public void Warn( string p_Format, object p_Arg1, object p_Arg2 )
    {
      if( !IsWarnEnabled )
        return;

      string message = String.Format( p_Format, p_Arg1, p_Arg2 );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.WARN, message, null );
    }

    public void Warn( string p_Format, object p_Arg1, object p_Arg2, object p_Arg3 )
    {
      if( !IsWarnEnabled )
        return;

      string message = String.Format( p_Format, p_Arg1, p_Arg2, p_Arg3 );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.WARN, message, null );
    }

    public void Warn( string p_Format, params object[] p_Args )
    {
      if( !IsWarnEnabled )
        return;

      string message = String.Format( p_Format, p_Args );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.WARN, message, null );
    }

    #endregion
  }
}
