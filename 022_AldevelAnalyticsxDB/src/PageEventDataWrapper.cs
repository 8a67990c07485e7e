/*
 * Adapts a Sitecore PageEventData record to IPageEvent. ItemId, DataKey, Data and Text read and
 * write straight through to the wrapped record, so changes made through the wrapper land on that
 * record. Name falls back to the page event definition item when the record has no name. VisitId
 * comes from the current tracker interaction rather than from the record.
 */
using System;
using System.Linq;
using Aldevel.Framework.CNL;
using Sitecore.Analytics.Data.Items;
using Sitecore.Analytics.Model;

namespace Aldevel.Analytics.xDB
{
  public class PageEventDataWrapper : IPageEvent
  {
    public Guid ItemId
    {
      get
      {
        return m_PageEventData.ItemId;
      }
      set
      {
        m_PageEventData.ItemId = value;
      }
    }

    public string DataKey
    {
      get
      {
        return m_PageEventData.DataKey;
      }
      set
      {
        m_PageEventData.DataKey = value;
      }
    }

    public string Data
    {
      get
      {
        return m_PageEventData.Data;
      }
      set
      {
        m_PageEventData.Data = value;
      }
    }

    public string Text
    {
      get
      {
        return m_PageEventData.Text;
      }
      set
      {
        m_PageEventData.Text = value;
      }
    }

    public string Name
    {
      get
      {
        var result = m_PageEventData.Name;

        // A null or empty name is looked up through the definition item matching
        // PageEventDefinitionId; if no definition matches, the original null or empty name is
        // returned.
        if ( string.IsNullOrEmpty( m_PageEventData.Name ) )
        {
          var definitionItem = GetPageEventDefinitionItem( m_PageEventData.PageEventDefinitionId );

          if ( definitionItem != null )
          {
            result = definitionItem.NameField;
          }
        }

        return result;
      }
    }

    public Guid VisitId
    {
      get
      {
        // Reads the ambient tracker, so the value depends on whatever interaction is current when
        // the property is read, independent of the wrapped record.
        return Sitecore.Analytics.Tracker.Current.Interaction.InteractionId;
      }
    }

    private readonly PageEventData m_PageEventData;


    /// <summary>
    /// Constructor that wraps a Sitecore's <see cref="PageEventData"/> object.
    /// </summary>
    /// <param name="p_PageEventData">The Sitecore's <see cref="PageEventData"/> object to wrap.</param>
    /// <exception cref="ArgumentNullException">If the PageEventData is null.</exception>
    public PageEventDataWrapper( PageEventData p_PageEventData )
    {
      Precondition.NotNull( p_PageEventData, () => p_PageEventData );
      m_PageEventData = p_PageEventData;
    }

    /// <summary>
    /// Gets the page event definition item.
    /// </summary>
    /// <param name="p_PageEventDefinitionId">The page event definition id.</param>
    /// <returns>The item.</returns>
    private PageEventItem GetPageEventDefinitionItem( Guid p_PageEventDefinitionId )
    {
      // Scans all defined page events in order and returns null when no definition item's ID
      // equals the given GUID.
      return Sitecore.Analytics.Tracker.DefinitionItems.AllPageEvents.FirstOrDefault( item => item.ID.Guid == p_PageEventDefinitionId );
    }
  }
}
