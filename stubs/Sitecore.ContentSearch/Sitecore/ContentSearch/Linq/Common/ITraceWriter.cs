// Stand-in for the host's Sitecore.ContentSearch.Linq.Common.ITraceWriter: receives the trace of a LINQ query's stages.
namespace Sitecore.ContentSearch.Linq.Common
{
  public interface ITraceWriter
  {
    void Write(string message);
  }
}
