// Stand-in for the host's Sitecore.ContentSearch.Linq.Common.IHasTraceWriter: an object that traces its LINQ query stages.
namespace Sitecore.ContentSearch.Linq.Common
{
  public interface IHasTraceWriter
  {
    ITraceWriter TraceWriter { get; set; }
  }
}
