// Stand-in for the host's Sitecore.ContentSearch.Diagnostics.SearchLog: the log that search queries and their traces are written to.
using log4net;

namespace Sitecore.ContentSearch.Diagnostics
{
  public static class SearchLog
  {
    public static readonly ILog Log = LogManager.GetLogger("Sitecore.ContentSearch.Search");
  }
}
