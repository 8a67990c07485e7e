/*
 * Wraps log4net loggers, looked up by name or by type, in new Log4NetApiLogger objects, building a
 * fresh wrapper on every call.
 */
using System;
using log4net;

namespace Aldevel.Framework.Log
{
  public class AldevelApiLoggerFactory : IAldevelApiLoggerFactory
  {
    #region Public methods

    public ILog4NetApiLogger GetLogger(string p_LoggerName)
    {
      return new Log4NetApiLogger(LogManager.GetLogger(p_LoggerName).Logger);
    }

    public ILog4NetApiLogger GetLogger(Type p_Type)
    {
      return new Log4NetApiLogger(LogManager.GetLogger(p_Type).Logger);
    }

    #endregion
  }
}
