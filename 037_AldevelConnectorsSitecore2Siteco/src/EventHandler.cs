/*
 * Records Sitecore item moves and deletions in the owning database's history storage, as the
 * item's parent ID and long ID path read when each handler runs.
 */
using System;
using Sitecore.Data.Engines;
using Sitecore.Events;
using Sitecore.SecurityModel;


namespace Aldevel.Connectors.Sitecore2.SitecoreEventHandler
{
	public class EventHandler
	{

		public void OnItemMoving(object sender, EventArgs args)
		{
			// The first event parameter is cast with "as", so a missing or non-item parameter
			// gives null and the handler writes nothing.
			var item = Event.ExtractParameter(args, 0) as Sitecore.Data.Items.Item;

			if (item != null)
			{
				var database = item.Database;
				

				// Databases without a history engine or its storage are skipped silently.
				if (database.Engines.HistoryEngine != null && database.Engines.HistoryEngine.Storage != null)
				{
					var entry = new HistoryEntry(HistoryCategory.Item, HistoryAction.Moved, item, item.ParentID, item.Paths.LongID);
					
					database.Engines.HistoryEngine.Storage.AddEntry(entry);
				}

			}
		}
		public void OnItemDeleting(object sender, EventArgs args)
		{
			var item = Event.ExtractParameter(args, 0) as Sitecore.Data.Items.Item;

			if (item != null)
			{
				var database = item.Database;
				

				if (database.Engines.HistoryEngine != null && database.Engines.HistoryEngine.Storage != null)
				{
					// Same entry as the move handler, but tagged Deleted.
					var entry = new HistoryEntry(HistoryCategory.Item, HistoryAction.Deleted, item, item.ParentID, item.Paths.LongID);
					
					database.Engines.HistoryEngine.Storage.AddEntry(entry);
				}
			}
		}
	}
}
