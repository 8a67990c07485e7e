/*
 * Adapts a log4net logger to the framework's level-based logging interface and prefixes each
 * message with request details when a web request's headers have been supplied. Each level has
 * plain-message, message-with-exception and format overloads, and all of them end in the wrapped
 * logger's Log call with this type's name as the caller marker. Before any message is passed on,
 * PrependWebRequestContext reads the RequestHeaders property, so headers have to be assigned
 * before logging for the prefix to appear. The format overloads check the level first and skip
 * formatting when it is off.
 */
using System;
using System.Linq;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;

using Aldevel.Framework.CNL;
using log4net.spi;

namespace Aldevel.Framework.Log
{
  public class Log4NetApiLogger : ILog4NetApiLogger
  {
    /// <summary>
    /// Passed to log4net as the caller's type name, so that location information resolves to the
    /// code that called this wrapper rather than to the wrapper itself.
    /// </summary>
    private static readonly string s_ThisDeclaringTypeName = typeof( Log4NetApiLogger ).FullName;
    /// <summary>
    /// Receives every entry, and each Is*Enabled property below delegates to its IsEnabledFor.
    /// </summary>
    private readonly log4net.spi.ILogger m_WrappedLogger;

    public Log4NetApiLogger( log4net.spi.ILogger p_WrappedLog4NetLogger )
    {
      Precondition.NotNull( p_WrappedLog4NetLogger, () => p_WrappedLog4NetLogger );

      m_WrappedLogger = p_WrappedLog4NetLogger;
    }

    #region ILogger

    /// <summary>
    /// Nothing is cached here. Each read asks the wrapped logger, so the answer reflects its state
    /// at that moment.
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
    /// The plain-message overloads pass straight to the wrapped logger without checking
    /// IsDebugEnabled, so the request prefix is built even when the level is off. Whether the entry
    /// is written is left to the wrapped logger.
    /// </summary>
    public void Debug( string p_Message )
    {
      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.DEBUG, PrependWebRequestContext( p_Message ), null );
    }

    /// <summary>
    /// The exception goes to log4net as a separate argument rather than being formatted into the
    /// text, so it reaches the log as an exception object.
    /// </summary>
    public void Debug( string p_Message, Exception p_Exception )
    {
      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.DEBUG, PrependWebRequestContext( p_Message ), p_Exception );
    }

    /// <summary>
    /// Returns before String.Format when debug is off, so a disabled level costs neither formatting
    /// nor header lookups. String.Format throws FormatException if the format names an index beyond
    /// the supplied arguments, for example "{1}" with a single argument.
    /// </summary>
    public void Debug( string p_Format, object p_Arg )
    {
      if( !IsDebugEnabled )
        return;

      string message = String.Format( p_Format, p_Arg );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.DEBUG, PrependWebRequestContext( message ), null );
    }

    public void Debug( string p_Format, object p_Arg1, object p_Arg2 )
    {
      if( !IsDebugEnabled )
        return;

      string message = String.Format( p_Format, p_Arg1, p_Arg2 );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.DEBUG, PrependWebRequestContext( message ), null );
    }

    public void Debug( string p_Format, object p_Arg1, object p_Arg2, object p_Arg3 )
    {
      if( !IsDebugEnabled )
        return;

      string message = String.Format( p_Format, p_Arg1, p_Arg2, p_Arg3 );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.DEBUG, PrependWebRequestContext( message ), null );
    }

    /// <summary>
    /// Used for four or more arguments. For example, Debug("{0}/{1}/{2}/{3}", 1, 2, 3, 4) formats
    /// to "1/2/3/4" before the prefix is added.
    /// </summary>
    public void Debug( string p_Format, params object[] p_Args )
    {
      if( !IsDebugEnabled )
        return;

      string message = String.Format( p_Format, p_Args );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.DEBUG, PrependWebRequestContext( message ), null );
    }

    /// <summary>
    /// Error, Info, Trace, Verbose and Warn repeat the Debug pattern. They differ only in the Level
    /// passed and the Is*Enabled property checked.
    /// </summary>
    public void Error( string p_Message )
    {
      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.ERROR, PrependWebRequestContext( p_Message ), null );
    }

    public void Error( string p_Message, Exception p_Exception )
    {
      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.ERROR, PrependWebRequestContext( p_Message ), p_Exception );
    }

    public void Error( string p_Format, object p_Arg )
    {
      if( !IsErrorEnabled )
        return;

      string message = String.Format( p_Format, p_Arg );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.ERROR, PrependWebRequestContext( message ), null );
    }

    public void Error( string p_Format, object p_Arg1, object p_Arg2 )
    {
      if( !IsErrorEnabled )
        return;

      string message = String.Format( p_Format, p_Arg1, p_Arg2 );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.ERROR, PrependWebRequestContext( message ), null );
    }
    public void Error( string p_Format, object p_Arg1, object p_Arg2, object p_Arg3 )
    {
      if( !IsErrorEnabled )
        return;

      string message = String.Format( p_Format, p_Arg1, p_Arg2, p_Arg3 );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.ERROR, PrependWebRequestContext( message ), null );
    }

    public void Error( string p_Format, params object[] p_Args )
    {
      if( !IsErrorEnabled )
        return;

      string message = String.Format( p_Format, p_Args );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.ERROR, PrependWebRequestContext( message ), null );
    }

    public void Info( string p_Message )
    {
      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.INFO, PrependWebRequestContext( p_Message ), null );
    }

    public void Info( string p_Message, Exception p_Exception )
    {
      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.INFO, PrependWebRequestContext( p_Message ), p_Exception );
    }

    public void Info( string p_Format, object p_Arg )
    {
      if( !IsInfoEnabled )
        return;

      string message = String.Format( p_Format, p_Arg );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.INFO, PrependWebRequestContext( message ), null );
    }

    public void Info( string p_Format, object p_Arg1, object p_Arg2 )
    {
      if( !IsInfoEnabled )
        return;

      string message = String.Format( p_Format, p_Arg1, p_Arg2 );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.INFO, PrependWebRequestContext( message ), null );
    }

    public void Info( string p_Format, object p_Arg1, object p_Arg2, object p_Arg3 )
    {
      if( !IsInfoEnabled )
        return;

      string message = String.Format( p_Format, p_Arg1, p_Arg2, p_Arg3 );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.INFO, PrependWebRequestContext( message ), null );
    }

    public void Info( string p_Format, params object[] p_Args )
    {
      if( !IsInfoEnabled )
        return;

      string message = String.Format( p_Format, p_Args );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.INFO, PrependWebRequestContext( message ), null );

    }

    public void Trace( string p_Message )
    {
      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.TRACE, PrependWebRequestContext( p_Message ), null );
    }

    public void Trace( string p_Message, Exception p_Exception )
    {
      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.TRACE, PrependWebRequestContext( p_Message ), p_Exception );
    }

    public void Trace( string p_Format, object p_Arg )
    {
      if( !IsTraceEnabled )
        return;

      string message = String.Format( p_Format, p_Arg );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.TRACE, PrependWebRequestContext( message ), null );
    }


    public void Trace( string p_Format, object p_Arg1, object p_Arg2 )
    {
      if( !IsTraceEnabled )
        return;

      string message = String.Format( p_Format, p_Arg1, p_Arg2 );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.TRACE, PrependWebRequestContext( message ), null );
    }

    public void Trace( string p_Format, object p_Arg1, object p_Arg2, object p_Arg3 )
    {
      if( !IsTraceEnabled )
        return;

      string message = String.Format( p_Format, p_Arg1, p_Arg2, p_Arg3 );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.TRACE, PrependWebRequestContext( message ), null );
    }

    public void Trace( string p_Format, params object[] p_Args )
    {
      if( !IsTraceEnabled )
        return;

      string message = String.Format( p_Format, p_Args );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.TRACE, PrependWebRequestContext( message ), null );
    }

    /// <summary>
    /// CallerMemberName lets the compiler fill in the calling member's name, so a call from a
    /// method named Save logs "Entering Save". The call binds to the Trace(string, object) overload
    /// and is therefore skipped when trace is off.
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

    public void Verbose( string p_Message )
    {
      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.VERBOSE, PrependWebRequestContext( p_Message ), null );
    }

    public void Verbose( string p_Message, Exception p_Exception )
    {
      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.VERBOSE, PrependWebRequestContext( p_Message ), p_Exception );
    }

    public void Verbose( string p_Format, object p_Arg )
    {
      if( !IsVerboseEnabled )
        return;

      string message = String.Format( p_Format, p_Arg );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.VERBOSE, PrependWebRequestContext( message ), null );
    }

    public void Verbose( string p_Format, object p_Arg1, object p_Arg2 )
    {
      if( !IsVerboseEnabled )
        return;

      string message = String.Format( p_Format, p_Arg1, p_Arg2 );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.VERBOSE, PrependWebRequestContext( message ), null );
    }

    public void Verbose( string p_Format, object p_Arg1, object p_Arg2, object p_Arg3 )
    {
      if( !IsVerboseEnabled )
        return;

      string message = String.Format( p_Format, p_Arg1, p_Arg2, p_Arg3 );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.VERBOSE, PrependWebRequestContext( message ), null );
    }

    public void Verbose( string p_Format, params object[] p_Args )
    {
      if( !IsVerboseEnabled )
        return;

      string message = String.Format( p_Format, p_Args );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.VERBOSE, PrependWebRequestContext( message ), null );
    }

    public void Warn( string p_Message )
    {
      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.WARN, PrependWebRequestContext( p_Message ), null );
    }

    public void Warn( string p_Message, Exception p_Exception )
    {
      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.WARN, PrependWebRequestContext( p_Message ), p_Exception );
    }

    public void Warn( string p_Format, object p_Arg )
    {
      if( !IsWarnEnabled )
        return;

      string message = String.Format( p_Format, p_Arg );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.WARN, PrependWebRequestContext( message ), null );
    }


    public void Warn( string p_Format, object p_Arg1, object p_Arg2 )
    {
      if( !IsWarnEnabled )
        return;

      string message = String.Format( p_Format, p_Arg1, p_Arg2 );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.WARN, PrependWebRequestContext( message ), null );
    }

    public void Warn( string p_Format, object p_Arg1, object p_Arg2, object p_Arg3 )
    {
      if( !IsWarnEnabled )
        return;

      string message = String.Format( p_Format, p_Arg1, p_Arg2, p_Arg3 );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.WARN, PrependWebRequestContext( message ), null );
    }

    public void Warn( string p_Format, params object[] p_Args )
    {
      if( !IsWarnEnabled )
        return;

      string message = String.Format( p_Format, p_Args );

      m_WrappedLogger.Log( s_ThisDeclaringTypeName, Level.WARN, PrependWebRequestContext( message ), null );
    }

    #endregion

    #region Helpers

    /// <summary>
    /// Builds the prefix only when the headers carry the scope marker. A request with a
    /// RequestUriPropertyKey value of /api/items and no correlation header turns "Saved" into
    /// "[Uri: /api/items][Corr. Id: NOT FOUND] Saved". Outside a request scope the prefix is empty,
    /// but the joining space stays, so "Saved" becomes " Saved".
    /// </summary>
    private string PrependWebRequestContext( string p_Message )
    {
      // We prefix the message with the log context
      string logContextString = "";
      if( IsInWebRequestScope() )
      {
        // Both keys are literal header names, so the URI and correlation id are read from the
        // request headers themselves.
        string fullUri = ExtractLogContextProperty( "RequestUriPropertyKey" );
        string correlationId = ExtractLogContextProperty( "AldevelCorrelationPropertyKey" );
        logContextString = "[Uri: " + fullUri + "]" + "[Corr. Id: " + correlationId + "]";
      }

      return logContextString + " " + p_Message;
    }

    /// <summary>
    /// A null header collection and a collection without the marker header both mean no request
    /// scope. Logging outside web requests therefore works without any setup.
    /// </summary>
    private bool IsInWebRequestScope()
    {
      return ( RequestHeaders != null && RequestHeaders.Contains( "WebRequestScopeKey" ) );
    }

    /// <summary>
    /// When a header repeats, only its first value is used. An absent header yields the text NOT
    /// FOUND rather than an empty string, so missing context stays visible in the log.
    /// </summary>
    private string ExtractLogContextProperty( string p_PropertyKey )
    {
      object propertyValue = null;

      // The Contains test guards GetValues, which would otherwise throw for a header that is not
      // present.
      if( RequestHeaders != null && RequestHeaders.Contains( p_PropertyKey ) )
      {
        propertyValue = RequestHeaders.GetValues( p_PropertyKey ).First();
      }

      if( propertyValue == null )
      {
        return "NOT FOUND";
      }

      return propertyValue.ToString();
    }

    /// <summary>
    /// Starts as null, which disables the prefix. Every following call on this instance reads
    /// whichever collection was last assigned, so an earlier request's headers keep tagging entries
    /// until they are replaced or cleared.
    /// </summary>
    public HttpRequestHeaders RequestHeaders
    {
      get;
      set;
    }
    #endregion
  }
}
