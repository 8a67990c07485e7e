// Stand-in for the host's contact-report pipeline args: the rows the xDB query returned and the table the report view shows.
using System.Data;
using Sitecore.Pipelines;

namespace Sitecore.Cintel.Reporting
{
  public class ReportProcessorArgs : PipelineArgs
  {
    public DataTable QueryResult { get; set; }

    public DataTable ResultTableForView { get; set; } = new DataTable();
  }
}
