using System;
using Aldevel.Framework.CNL;
using Sitecore.Analytics.Data.DataAccess.DataSets;

namespace Aldevel.Analytics.Dms
{
  /// <summary>
  /// Wrapper around sitecore's PageEventsRow 
  /// </summary>
  public class PageEventsRowWrapper : IPageEvent
  {
    /// <summary>
    /// Wrapped page event
    /// </summary>
    private readonly VisitorDataSet.PageEventsRow m_PageEventsRow;

    /// <summary>
    /// Gets or sets the item id.
    /// </summary>
    /// <value>
    /// The item id.
    /// </value>
    public Guid ItemId
    {
      get
      {
        // Every setter here writes straight through to the wrapped row; the wrapper keeps no copy
        // of its own.
        return m_PageEventsRow.ItemId;
      }
      set
      {
        m_PageEventsRow.ItemId = value;
      }
    }

    /// <summary>
    /// Gets or sets the data key.
    /// </summary>
    /// <value>
    /// The data key.
    /// </value>
    public string DataKey
    {
      get
      {
        return m_PageEventsRow.DataKey;
      }
      set
      {
        m_PageEventsRow.DataKey = value;
      }
    }

    /// <summary>
    /// Gets or sets the data.
    /// </summary>
    /// <value>
    /// The data.
    /// </value>
    public string Data
    {
      get
      {
        return m_PageEventsRow.Data;
      }
      set
      {
        m_PageEventsRow.Data = value;
      }
    }

    /// <summary>
    /// Gets or sets the text.
    /// </summary>
    /// <value>
    /// The text.
    /// </value>
    public string Text
    {
      get
      {
        return m_PageEventsRow.Text;
      }
      set
      {
        m_PageEventsRow.Text = value;
      }
    }

    /// <summary>
    /// Gets the page event name.
    /// </summary>
    /// <value>
    /// The page event name.
    /// </value>
    public string Name
    {
      get
      {
        // A row's own name, when it is non-empty, takes precedence over the definition name.
        if(!string.IsNullOrEmpty(m_PageEventsRow.Name))
        {
          return m_PageEventsRow.Name;
        }
        // Reached only when the row name is null or empty; the name is then taken from the event's
        // definition, so that definition must be reachable.
        return m_PageEventsRow.PageEventDefinition.NameField;
      }
    }

    /// <summary>
    /// Gets the visit id.
    /// </summary>
    /// <value>
    /// The visit id.
    /// </value>
    public Guid VisitId
    {
      get
      {
        return m_PageEventsRow.VisitId;
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PageEventsRowWrapper"/> class.
    /// </summary>
    /// <param name="p_PageEventsRow">The row to wrap.</param>
    public PageEventsRowWrapper(VisitorDataSet.PageEventsRow p_PageEventsRow)
    {
      // Checked once here, so every member after construction may use the row without testing it
      // for null.
      Precondition.NotNull(p_PageEventsRow, () => () => p_PageEventsRow);
      m_PageEventsRow = p_PageEventsRow;
    }
  }
}
