/*
 * Wraps log4net loggers, looked up by name or by type, in new Log4NetLogger objects, creating a
 * fresh wrapper each call.
 */
using System;
using log4net;

namespace Aldevel.Framework.Log
{
  public class AldevelLoggerFactory : IAldevelLoggerFactory
  {
    #region Public methods

    public ILogger GetLogger(string p_LoggerName)
    {
      return new Log4NetLogger(LogManager.GetLogger(p_LoggerName).Logger);
    }

    public ILogger GetLogger(Type p_Type)
    {
      return new Log4NetLogger(LogManager.GetLogger(p_Type).Logger);
    }

    #endregion
  }
}
