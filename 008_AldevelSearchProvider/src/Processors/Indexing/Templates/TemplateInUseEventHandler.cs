/*
 * Keeps the per-index template cache in step with content edits. The item created, moved, saved
 * and template-changed events each extract the item and pass it to HandleItemEvent. That method
 * either adds the item's own template to the cache of each provider index that would crawl the
 * item, or, for an edited template field that has a type, refreshes the owning template where it
 * is already cached. HandleTemplateSavedEvent refreshes a template whose base templates changed.
 * Whenever the cache actually changes for an index, that index's setup requirements are
 * invalidated.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Web;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Events;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Templates;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Events;
using Sitecore;
using Sitecore.ContentSearch;
using Sitecore.Data;
using Sitecore.Data.Events;
using Sitecore.Data.Items;
using EventManagerWrapper = Aldevel.SearchProvider.Events.EventManagerWrapper;

namespace Aldevel.SearchProvider.Processors.Indexing.Templates
{
  public class TemplateInUseEventHandler
  {
    /// <summary>
    /// Add caches a template only when it is absent; Update refreshes it only when it is already
    /// cached.
    /// </summary>
    private enum CacheChange
    {
      Add,
      Update,
    }

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private readonly IEventManager m_EventManager = null;
    private readonly ITemplateCache m_TemplateCache = null;
    private readonly ISitecoreFactory m_SitecoreFactory = null;
    private readonly ITemplateManager m_TemplateManager = null;
    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher = null;
    private readonly IInvalidateSetupRequirementsHandler m_InvalidateSetupRequirements = null;

    /// <summary>
    /// Wires the default collaborators, including the shared template cache singleton; the internal
    /// constructor takes each one explicitly and requires all to be non-null.
    /// </summary>
    public TemplateInUseEventHandler() : this(new EventManagerWrapper(), TemplateCache.Singleton, new SitecoreFactoryWrapper(), new TemplateManagerWrapper(), new AldevelIndexFetcher(), new SetupRequirementsEventHandler())
    {
    }

    internal TemplateInUseEventHandler(IEventManager p_EventManager, ITemplateCache p_TemplateCache, ISitecoreFactory p_SitecoreFactory, ITemplateManager p_TemplateManager, IAldevelIndexFetcher p_AldevelIndexFetcher, IInvalidateSetupRequirementsHandler p_InvalidateSetupRequirements)
    {
      Precondition.NotNull(p_EventManager, () => p_EventManager);
      Precondition.NotNull(p_TemplateCache, () => p_TemplateCache);
      Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
      Precondition.NotNull(p_TemplateManager, () => p_TemplateManager);
      Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);
      Precondition.NotNull(p_InvalidateSetupRequirements, () => p_InvalidateSetupRequirements);

      m_EventManager = p_EventManager;
      m_TemplateCache = p_TemplateCache;
      m_SitecoreFactory = p_SitecoreFactory;
      m_TemplateManager = p_TemplateManager;
      m_AldevelIndexFetcher = p_AldevelIndexFetcher;
      m_InvalidateSetupRequirements = p_InvalidateSetupRequirements;
    }

    public void OnItemCreated(object p_Sender, EventArgs p_Args)
    {
      // The first event parameter is expected to be the creation event arguments; nothing happens
      // when it or its item is null.
      var itemCreatedEventArgs = m_EventManager.ExtractParameter<ItemCreatedEventArgs>(p_Args, 0);
      if (itemCreatedEventArgs != null && itemCreatedEventArgs.Item != null)
      {
        HandleItemEvent(new ItemWrapper(itemCreatedEventArgs.Item));
      }
    }

    public void OnItemMoved(object p_Sender, EventArgs p_Args)
    {
      var item = this.m_EventManager.ExtractParameter<Item>(p_Args, 0);
      if (item != null)
      {
        HandleItemEvent(new ItemWrapper(item));
      }
    }

    public void OnItemSaved(object p_Sender, EventArgs p_Args)
    {
      var item = this.m_EventManager.ExtractParameter<Item>(p_Args, 0);
      var itemChanges = this.m_EventManager.ExtractParameter<ItemChanges>(p_Args, 1);
      // Both the item and the change set must be present, although only the item is passed on.
      if (item != null && itemChanges != null)
      {
        var itemWrapper = new ItemWrapper(item);

        HandleItemEvent(itemWrapper);
      }
    }

    public void OnItemTemplateChanged(object p_Sender, EventArgs p_Args)
    {
      var item = this.m_EventManager.ExtractParameter<Item>(p_Args, 0);
      if (item != null)
      {
        var itemWrapper = new ItemWrapper(item);

        HandleItemEvent(itemWrapper);
      }
    }

    public void HandleItemEvent(IItem p_Item)
    {
      Precondition.NotNull(p_Item, () => p_Item);

      // A typed template field belongs to a template definition, so the template that owns it is
      // refreshed; any other item is treated as a use of its own template.
      if (IsTemplateFieldWithDefinedType(p_Item))
      {
        ITemplate itemTemplate = FindTemplateRelatedItemTemplate(p_Item);

        if (itemTemplate != null)
        {
          // Update skips the ShouldCrawlItem check, so it does not depend on whether the index
          // crawls the field item itself.
          EnsureTemplateIsInCacheForAllIndexes(p_Item, new ID(itemTemplate.ID), p_Item.DatabaseName, CacheChange.Update);
        }
      }
      else
      {
        EnsureTemplateIsInCacheForAllIndexes(p_Item, new ID(p_Item.TemplateID), p_Item.DatabaseName, CacheChange.Add);
      }
    }

    public void HandleTemplateSavedEvent(IItem p_Item, IItemChanges p_ItemChanges)
    {
      Precondition.NotNull(p_Item, () => p_Item);
      Precondition.NotNull(p_ItemChanges, () => p_ItemChanges);

      IFieldChange fieldChange;
      // Only a template whose Base Template field appears in the changes is refreshed; the item's
      // own ID serves as the template ID.
      if (m_TemplateManager.IsTemplate(p_Item) && p_ItemChanges.TryGetFieldChange(FieldIDs.BaseTemplate, out fieldChange))
      {
        EnsureTemplateIsInCacheForAllIndexes(p_Item, p_Item.ID, p_Item.DatabaseName, CacheChange.Update);
      }
    }

    private void EnsureTemplateIsInCacheForAllIndexes(IItem p_ModifiedItem, ID p_TemplateId, string p_TemplateDatabase, CacheChange p_CacheChange)
    {
      // Only the indexes the fetcher returns for the item's database are visited.
      var searchIndexes = m_AldevelIndexFetcher.GetAldevelSearchIndexesForDatabase(p_TemplateDatabase).Cast<ISearchIndex>();

      foreach (var index in searchIndexes)
      {
        EnsureTemplateIsInCacheForIndex(index, p_ModifiedItem, p_TemplateId, p_TemplateDatabase, p_CacheChange);
      }
    }

    private void EnsureTemplateIsInCacheForIndex(ISearchIndex p_Index, IItem p_ModifiedItem, ID p_TemplateId, string p_TemplateDatabase, CacheChange p_CacheChange)
    {
      // Indexes that are not IProviderIndex are skipped.
      var aldevelIndex = p_Index as IProviderIndex;

      if (aldevelIndex != null)
      {
        if (p_CacheChange == CacheChange.Update || (p_CacheChange == CacheChange.Add && aldevelIndex.ShouldCrawlItem(p_ModifiedItem)))
        {
          EnsureTemplateIsInCache(p_Index, p_TemplateId, p_TemplateDatabase, p_CacheChange);
        }
      }
    }

    private void EnsureTemplateIsInCache(ISearchIndex p_Index, ID p_TemplateId, string p_TemplateDatabase, CacheChange p_CacheChange)
    {
      bool templateIsCached = m_TemplateCache.HasTemplate(p_Index.Name, p_TemplateId);

      // Add with the template absent, and Update with it present, go ahead; Add when it is
      // present, or Update when it is absent, do nothing.
      bool shouldCacheTemplate = (p_CacheChange == CacheChange.Add && !templateIsCached) || (p_CacheChange == CacheChange.Update && templateIsCached);

      if (shouldCacheTemplate)
      {
        // Nothing is cached when the database name cannot be resolved or the template cannot be
        // loaded.
        IDatabaseWrapper templateDatabase = m_SitecoreFactory.GetDatabase(p_TemplateDatabase);

        if (templateDatabase != null)
        {
          s_Logger.Debug("Template {0} is missing in cache or outdated for index {1}. Caching template.", p_TemplateId, p_Index.Name);

          ITemplate template = m_TemplateManager.GetTemplate(p_TemplateId.ToString(), templateDatabase);

          if (template != null)
          {
            bool results = false;

            if (p_CacheChange == CacheChange.Add)
            {
              results = m_TemplateCache.TryAddTemplate(p_Index.Name, template);
            }
            else if (p_CacheChange == CacheChange.Update)
            {
              results = m_TemplateCache.TryUpdateTemplate(p_Index.Name, template);
            }
            else
            {
              s_Logger.Debug("The value {0} is unknown for type {1}.", p_CacheChange, typeof(CacheChange).FullName);
            }
            // Invalidation runs only when the cache reports a change, so a failed add or update
            // leaves the index's requirements as they were.
            if (results)
            {
              s_Logger.Debug("Invalidate requirements for index \"{0}\".", p_Index.Name);
              m_InvalidateSetupRequirements.InvalidateSetupRequirements(p_Index);
            }
          }
        }
      }
    }

    private bool IsTemplateFieldWithDefinedType(IItem p_Item)
    {
      bool isTemplateFieldWithDefinedType = false;

      var templateId = new ID(p_Item.TemplateID);

      // For example, a template field item whose Type field holds a field type name returns true;
      // a template field with an empty Type, or any item that is not a template field, returns
      // false.
      if (templateId == TemplateIDs.TemplateField)
      {
        isTemplateFieldWithDefinedType = !string.IsNullOrEmpty(p_Item.GetFieldValue(TemplateFieldIDs.Type));
      }
      return isTemplateFieldWithDefinedType;
    }

    private ITemplate FindTemplateRelatedItemTemplate(IItem p_Item)
    {
      ITemplate itemTemplate = null;

      IItem templateItem = p_Item;
      // Walks up from the item itself to the first ancestor the template manager recognises as a
      // template; if none is found above the root, null is returned and no cache change occurs.
      while (templateItem != null && !m_TemplateManager.IsTemplate(templateItem))
      {
        templateItem = templateItem.Parent;
      }
      if (templateItem != null)
      {
        itemTemplate = m_TemplateManager.GetTemplate(templateItem.ID.ToString(), templateItem.Database);
      }
      return itemTemplate;
    }
  }
}
