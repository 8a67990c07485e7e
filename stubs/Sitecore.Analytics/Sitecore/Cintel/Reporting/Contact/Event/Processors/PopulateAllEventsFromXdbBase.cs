// Stand-in for the host's PopulateAllEventsFromXdbBase: the contact-report step that turns each page event row of the xDB query into a row of the events view.
using System;
using System.Data;

namespace Sitecore.Cintel.Reporting.Contact.Event.Processors
{
  public abstract class PopulateAllEventsFromXdbBase
  {
    /// <summary>Rows the subclass doesn't skip, and whose subject it fills, are added to the view.</summary>
    public virtual void Process(ReportProcessorArgs args)
    {
      var view = args.ResultTableForView;
      if (!view.Columns.Contains(Schema.EventSubjectItemId))
      {
        view.Columns.Add(Schema.EventSubjectItemId, typeof(Guid));
        view.Columns.Add(Schema.EventSubjectText, typeof(string));
      }
      foreach (DataRow source in args.QueryResult.Rows)
      {
        var row = view.NewRow();
        if (!RowShouldBeSkipped(source) && FillSubjectItemAndText(row, source))
        {
          view.Rows.Add(row);
        }
      }
    }

    protected abstract bool FillSubjectItemAndText(DataRow resultRow, DataRow sourceRow);

    protected abstract bool RowShouldBeSkipped(DataRow row);

    protected bool TryFillData<T>(DataRow resultRow, string targetColumn, DataRow sourceRow, string sourceColumn)
    {
      if (!sourceRow.Table.Columns.Contains(sourceColumn) || sourceRow.IsNull(sourceColumn))
      {
        return false;
      }
      resultRow[targetColumn] = (T)sourceRow[sourceColumn];
      return true;
    }

    protected bool TryFillData(DataRow resultRow, string targetColumn, DataRow sourceRow, string sourceColumn, Func<string, string> format)
    {
      if (!sourceRow.Table.Columns.Contains(sourceColumn) || sourceRow.IsNull(sourceColumn))
      {
        return false;
      }
      resultRow[targetColumn] = format(sourceRow[sourceColumn].ToString());
      return true;
    }
  }
}
