using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Aldevel.Analytics.Events;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Sitecore.Cintel.Reporting.Contact.Event.Processors;

namespace Aldevel.Analytics.xDB.Reporting
{
  /// <summary>
  /// Class used to populate events with Aldevel behaviour data.
  /// </summary>
  public abstract class PopulateEventsWithAldevelData : PopulateAllEventsFromXdbBase
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );

    public const string PAGE_EVENT_DATA_COLUMN_NAME = "Pages_PageEvents_Data";
    public const string PAGE_EVENT_DEFINITION_ID_COLUMN_NAME = "Pages_PageEvents_PageEventDefinitionId";
    public const string PAGE_EVENT_ITEM_ID_COLUMN_NAME = "Pages_PageEvents_ItemId";

    private readonly IEnumerable<Guid> m_SupportedEventIds;
    private readonly Func<string, string> m_FormatDataFunction;

    /// <summary>
    /// Initializes a new instance of the <see cref="PopulateEventsWithAldevelData" /> class.
    /// </summary>
    /// <param name="p_SupportedEventIds">The supported event ids.</param>
    /// <param name="p_FormatDataFunction">The format data function.</param>
    /// <exception cref="ArgumentNullException">On null arguments.</exception>
    protected PopulateEventsWithAldevelData( IEnumerable<Guid> p_SupportedEventIds, Func<string, string> p_FormatDataFunction )
    {
      s_Logger.TraceEntering( "PopulateEventsWithAldevelData" );
      Precondition.NotNull( p_SupportedEventIds, () => p_SupportedEventIds );
      Precondition.NotNull( p_FormatDataFunction, () => p_FormatDataFunction );

      m_SupportedEventIds = p_SupportedEventIds;
      m_FormatDataFunction = p_FormatDataFunction;

      s_Logger.TraceExiting( "PopulateEventsWithAldevelData" );
    }

    /// <summary>
    /// Fills the subject item and text.
    /// </summary>
    /// <param name="p_ResultRow">The result row.</param>
    /// <param name="p_SourceRow">The source row.</param>
    /// <exception cref="ArgumentNullException">On null arguments.</exception>
    protected override bool FillSubjectItemAndText( DataRow p_ResultRow, DataRow p_SourceRow )
    {
      s_Logger.TraceEntering( "FillSubjectItemAndText" );
      Precondition.NotNull( p_ResultRow, () => p_ResultRow );
      Precondition.NotNull( p_SourceRow, () => p_SourceRow );

      s_Logger.TraceExiting( "FillSubjectItemAndText" );
      // Text is filled only when the item id fill succeeds, because of the short-circuit.
      return TryFillData<Guid>( p_ResultRow, Sitecore.Cintel.Reporting.Contact.Event.Schema.EventSubjectItemId, p_SourceRow, PAGE_EVENT_ITEM_ID_COLUMN_NAME )
             && TryFillData( p_ResultRow, Sitecore.Cintel.Reporting.Contact.Event.Schema.EventSubjectText, p_SourceRow, PAGE_EVENT_DATA_COLUMN_NAME, m_FormatDataFunction );
    }

    /// <summary>
    /// Determines whether a row should be skipped based on its event id.
    /// </summary>
    /// <param name="p_Row">The row.</param>
    /// <returns>True if the rows should be skipped, false otherwise.</returns>
    protected override bool RowShouldBeSkipped( DataRow p_Row )
    {
      s_Logger.TraceEntering( "RowShouldBeSkipped" );
      Precondition.NotNull( p_Row, () => p_Row );

      var result = true;
      // A row with no definition id becomes an empty Guid, which matches no supported id and so is
      // skipped.
      var definitionId = p_Row.Field<Guid?>( PAGE_EVENT_DEFINITION_ID_COLUMN_NAME ) ?? Guid.Empty;
      if ( m_SupportedEventIds.Contains( definitionId ) )
      {
        result = false;
      }

      s_Logger.TraceExiting( "RowShouldBeSkipped" );
      return result;
    }
  }
}
