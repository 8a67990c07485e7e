/*
 * Gets API loggers by logger name or by type.
 */
namespace Aldevel.Framework.Log
{
  public interface IAldevelApiLoggerFactory
  {
    ILog4NetApiLogger GetLogger(string p_LoggerName);

    ILog4NetApiLogger GetLogger(System.Type p_Type);
  }
}
