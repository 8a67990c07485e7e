// Stand-in for the host's Sitecore.ContentSearch.Diagnostics.LoggingTraceWriter: writes the stages of a LINQ query to a log at debug level.
using log4net;
using Sitecore.ContentSearch.Linq.Common;

namespace Sitecore.ContentSearch.Diagnostics
{
  public class LoggingTraceWriter : ITraceWriter
  {
    private readonly ILog m_Log;

    public LoggingTraceWriter(ILog log)
    {
      m_Log = log;
    }

    public void Write(string message)
    {
      m_Log.Debug(message);
    }
  }
}
