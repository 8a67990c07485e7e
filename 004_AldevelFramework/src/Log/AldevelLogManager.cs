/*
 * Static entry point that hands out loggers from two lazily built factories, one for ILogger and
 * one for ILog4NetApiLogger. Each Get method forwards to its factory, which is created on first
 * use. The internal setters swap a factory, so later calls use the new one, while loggers already
 * returned are left as they were.
 */
using System;

namespace Aldevel.Framework.Log
{
  public static class AldevelLogManager
  {
    #region Private attributes

    /// <summary>
    /// Lazy defers building the default factory until the first Get call, and its default mode
    /// makes that creation thread-safe.
    /// </summary>
    private static Lazy<IAldevelLoggerFactory> s_LoggerSingleton = new Lazy<IAldevelLoggerFactory>(() => new AldevelLoggerFactory());
    private static Lazy<IAldevelApiLoggerFactory> s_ApiLoggerSingleton = new Lazy<IAldevelApiLoggerFactory>(() => new AldevelApiLoggerFactory());

    #endregion

    #region Public methods

    public static ILogger GetLogger(string p_LoggerName)
    {
      return s_LoggerSingleton.Value.GetLogger(p_LoggerName);
    }

    public static ILogger GetLogger(Type p_Type)
    {
      return s_LoggerSingleton.Value.GetLogger(p_Type);
    }

    public static ILog4NetApiLogger GetApiLogger(string p_LoggerName)
    {
      return s_ApiLoggerSingleton.Value.GetLogger(p_LoggerName);
    }

    public static ILog4NetApiLogger GetApiLogger(Type p_Type)
    {
      return s_ApiLoggerSingleton.Value.GetLogger(p_Type);
    }

    #endregion
    #region Internal methods

    internal static void SetLoggerFactory(IAldevelLoggerFactory p_LoggerFactory)
    {
      // Wrapping the given factory in a new Lazy lets the Get methods keep reading Value without
      // change.
      s_LoggerSingleton = new Lazy<IAldevelLoggerFactory>(() => p_LoggerFactory);
    }

    internal static void SetApiLoggerFactory(IAldevelApiLoggerFactory p_ApiLoggerFactory)
    {
      s_ApiLoggerSingleton = new Lazy<IAldevelApiLoggerFactory>(() => p_ApiLoggerFactory);
    }

    #endregion
  }
}
