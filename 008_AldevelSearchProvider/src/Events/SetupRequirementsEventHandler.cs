namespace Aldevel.SearchProvider.Events
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Reflection;

	using Aldevel.AbstractLayer.Communication.Index;
	using Aldevel.Framework.CNL;
	using Aldevel.Framework.Events;
	using Aldevel.Framework.Items;
	using Aldevel.Framework.Log;
	using Aldevel.Framework.Utils;
	using Aldevel.SearchProvider.ContentSearch;

	using Sitecore.Data.Items;
	using Sitecore.ContentSearch;

	/// <summary>
	/// The class containing the code related to setup requirements invalidation.
	/// </summary>
	public class SetupRequirementsEventHandler : IInvalidateSetupRequirementsHandler
	{
		private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
		private readonly IEventManager m_EventManager;
		private IEnumerable<string> m_InvalidateTemplateIds;
		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Initializes a new instance of the <see cref="SetupRequirementsEventHandler"/> class for
		/// event-source purposes.
		/// </summary>
		public SetupRequirementsEventHandler() : this(new AldevelIndexFetcher(), new EventManagerWrapper())
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SetupRequirementsEventHandler"/> class for
		/// custom usage.
		/// </summary>
		/// <param name="p_AldevelIndexFetcher">An object used to fetch <see cref="IAldevelIndexFetcher"/> instances.</param>
		/// <param name="p_EventManager">An object used to manages .NET events.</param>
		public SetupRequirementsEventHandler(IAldevelIndexFetcher p_AldevelIndexFetcher, IEventManager p_EventManager)
		{
			Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);
			Precondition.NotNull(p_EventManager, () => p_EventManager);
			m_AldevelIndexFetcher = p_AldevelIndexFetcher;
			m_EventManager = p_EventManager;
		}

		/// <summary>
		/// <see cref="IInvalidateSetupRequirementsHandler.HandleItemDeleting"/>.
		/// </summary>
		public void HandleItemDeleting(IItem p_Item)
		{
			this.HandleItemEvent(p_Item);
		}

		/// <summary>
		/// <see cref="IInvalidateSetupRequirementsHandler.HandleItemSaved"/>.
		/// </summary>
		public void HandleItemSaved(IItem p_Item)
		{
			this.HandleItemEvent(p_Item);
		}

		/// <summary>
		/// <see cref="IInvalidateSetupRequirementsHandler.InvalidateSetupRequirements"/>.
		/// </summary>
		public void InvalidateSetupRequirements(ISearchIndex p_SearchIndex)
		{
			Precondition.NotNull(p_SearchIndex, () => p_SearchIndex);
			var aldevelIndex = p_SearchIndex as IProviderIndex;
			// Indexes of any other type, or ones with no name or no communication object, are
			// skipped without error.
			if (aldevelIndex != null && !string.IsNullOrEmpty(aldevelIndex.Name) && aldevelIndex.IndexCommunication != null)
			{
				this.ScheduleRequirementsUpdate(aldevelIndex.Name, aldevelIndex.IndexCommunication);
			}
		}

		/// <summary>
		/// Updates setup requirements for Aldevel indexes that target the current database based on
		/// items' templates.
		/// </summary>
		/// <param name="p_Sender">This parameter is only present to match .NET events format.</param>
		/// <param name="p_Args">The items event arguments containing the deleting item.</param>
		public void OnItemDeleting(object p_Sender, EventArgs p_Args)
		{
			// Only the first event parameter is read; when it is missing or is not an Item, the
			// event is ignored.
			Item item = m_EventManager.ExtractParameter<Item>(p_Args, 0);
			if (item != null)
			{
				this.HandleItemDeleting(new ItemWrapper(item));
			}
		}

		/// <summary>
		/// Updates setup requirements for Aldevel indexes that target the current database based on
		/// items' templates.
		/// </summary>
		/// <param name="p_Sender">This parameter is only present to match .NET events format.</param>
		/// <param name="p_Args">The items event arguments containing the saved item.</param>
		public void OnItemSaved(object p_Sender, EventArgs p_Args)
		{
			Item savedItem = m_EventManager.ExtractParameter<Item>(p_Args, 0);
			if (savedItem != null)
			{
				this.HandleItemSaved(new ItemWrapper(savedItem));
			}
		}

		/// <summary>
		/// Gets the IDs of templates for which the relevant indexes setup requirements should be removed.
		/// </summary>
		/// <returns>A collection of IDs of templates.</returns>
		protected virtual IEnumerable<string> GetInvalidateTemplatesIds()
		{
			// A single hard-coded template ID; an item based on any other template never
			// invalidates setup requirements unless a subclass overrides this.
			return new[] { "5C125B6D-C481-4C24-B5B9-9A23FE396BF0" };
		}

		/// <summary>
		/// Determines if the current item requires the current indexes setup requirements to reindex or not.
		/// </summary>
		/// <param name="p_Item">The item to verify the requirements.</param>
		/// <returns><c>true</c> if the indexes should be re-indexed, otherwise <c>false</c>.</returns>
		protected virtual bool ShouldInvalidateRequirements(IItem p_Item)
		{
			// Matches template IDs without regard to case, so an ID stored in lower case still
			// triggers invalidation. Throws if m_InvalidateTemplateIds is null, so HandleItemEvent
			// must fill it before this runs.
			return m_InvalidateTemplateIds.Any(templateId => templateId.EqualsIgnoreCase(p_Item.TemplateID));
		}

		private void HandleItemEvent(IItem p_Item)
		{
			if (p_Item != null)
			{
				// The template list is fetched once, on the first non-null item, and reused for
				// every later event, so an override of GetInvalidateTemplatesIds is read only once
				// per handler instance.
				if (m_InvalidateTemplateIds == null)
				{
					m_InvalidateTemplateIds = this.GetInvalidateTemplatesIds();
				}

				if (this.ShouldInvalidateRequirements(p_Item))
				{
					// Only indexes bound to the item's own database are invalidated, so saving the
					// item in one database leaves indexes on other databases untouched.
					this.InvalidateSetupRequirementsForIndexes(p_Item.DatabaseName);
				}
			}
		}

		private void ScheduleRequirementsUpdate(string p_IndexName, IIndexCommunication p_IndexCommunication)
		{
			// Invalidation is delegated to the index's communication object; the index name is
			// used only for the log message.
			p_IndexCommunication.InvalidateSetupRequirements();
			s_Logger.Debug("Setup requirements invalidated for index \"{0}\".", p_IndexName);
		}

		private void InvalidateSetupRequirementsForIndexes(string p_ItemDatabaseName)
		{
			foreach (IProviderIndex index in m_AldevelIndexFetcher.GetAldevelSearchIndexesForDatabase(p_ItemDatabaseName))
			{
				// Indexes without a property store are skipped; only indexes that have one get
				// their requirements invalidated.
				if (index.PropertyStore != null)
				{
					this.ScheduleRequirementsUpdate(index.Name, index.IndexCommunication);
				}
			}
		}
	}
}
