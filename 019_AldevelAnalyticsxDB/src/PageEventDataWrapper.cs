/*
 * Adapts a Sitecore PageEventData record to the IPageEvent interface. ItemId, DataKey, Data and
 * Text are read from and written to the wrapped record directly. Name uses the record's own name,
 * or falls back to a marketing definition looked up by PageEventDefinitionId. VisitId is not
 * stored in the record; it comes from the current tracker's interaction.
 */
using System;
using System.Linq;
using Aldevel.Framework.CNL;
using Sitecore.Analytics;
using Sitecore.Analytics.Model;

namespace Aldevel.Analytics.xDB
{
    public class PageEventDataWrapper : IPageEvent
    {
        public Guid ItemId
        {
            get { return m_PageEventData.ItemId; }
            set { m_PageEventData.ItemId = value; }

        }

        public string DataKey
        {
            get { return m_PageEventData.DataKey; }
            set { m_PageEventData.DataKey = value; }
        }

        public string Data
        {
            get { return m_PageEventData.Data; }
            set { m_PageEventData.Data = value; }
        }

        public string Text
        {
            get { return m_PageEventData.Text; }
            set { m_PageEventData.Text = value; }
        }

        public string Name
        {
            get
            {
                String result = m_PageEventData.Name;

                // If no definition has a matching Id, the result stays the record's original null
                // or empty name.
                if (String.IsNullOrEmpty(m_PageEventData.Name))
                {
                    Sitecore.Marketing.Definitions.PageEvents.IPageEventDefinition item = GetPageEventDefinitionItem(m_PageEventData.PageEventDefinitionId);
                    if (item != null)
                    {
                        result = item.Name;
                    }
                }
                return result;
            }
        }

        public Guid VisitId
        {
            // This is read from the tracker at the time of each call, so it reflects the current
            // interaction rather than the one in which the event was recorded.
            get { return Tracker.Current.Interaction.InteractionId; }
        }

        public PageEventDataWrapper(PageEventData p_PageEventData)
        {
            Precondition.NotNull(p_PageEventData, () => () => p_PageEventData);
            m_PageEventData = p_PageEventData;
        }

        private Sitecore.Marketing.Definitions.PageEvents.IPageEventDefinition GetPageEventDefinitionItem(Guid p_PageEventDefinitionId)
        {
            // Scans the page event definitions one by one and returns null if none matches.
            return Tracker.MarketingDefinitions.PageEvents.FirstOrDefault(item => item.Id == p_PageEventDefinitionId);
        }

        /// <summary>
        /// The setters change this record in place, so anything else holding it sees the writes.
        /// </summary>
        private readonly PageEventData m_PageEventData;
    }
}
