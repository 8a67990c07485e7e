/*
 * A logger extended with settable HTTP request headers.
 */
using System.Net.Http.Headers;

namespace Aldevel.Framework.Log
{
  public interface ILog4NetApiLogger : ILogger
  {
    HttpRequestHeaders RequestHeaders { get; set; }
  }
}
