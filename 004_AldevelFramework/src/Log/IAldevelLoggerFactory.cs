/*
 * Gets framework loggers by logger name or by type.
 */
namespace Aldevel.Framework.Log
{
  public interface IAldevelLoggerFactory
  {
    ILogger GetLogger( string p_LoggerName );

    ILogger GetLogger( System.Type p_Type );
  }
}
