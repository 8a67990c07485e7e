/*
 * Collects allowed controls for a placeholder settings item from extender items that refer to it.
 * The link database lists the item's referrers, each is loaded from the settings item's database,
 * and only those built on the extender template are kept. Their Allowed Controls field holds
 * pipe-separated item references, which are loaded and united into the arguments' list. A settings
 * item without a database is logged and skipped.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.Framework.Utils;
using Aldevel.UI.Components.ExperienceEditor.Dependencies;
using Aldevel.UI.Components.ExperienceEditor.Pipelines;
using Sitecore.Data;
using IAldevelIItem = Aldevel.Framework.Items.IItem;

namespace Aldevel.UI.Components.ExperienceEditor.Processors
{
  public class ResolvePlaceholderExtenderAllowedControls : IProcessor<ResolvePlaceholderAllowedControlsArgs>
  {
    public const string ALLOWED_CONTROLS_FIELD_NAME = "Allowed Controls";
    public const string DEFAULT_PLACEHOLDER_EXTENDER_TEMPLATE_ID = "A97FFDFC-D85B-482C-9422-044F33565932";

    private readonly ILinkDatabaseWrapper m_LinkDatabaseWrapper;
    private string m_PlaceholderExtenderTemplateId;

    /// <summary>
    /// A null or unset value falls back to the default template ID, so the comparison always has a
    /// value to match against.
    /// </summary>
    public string PlaceholderExtenderTemplateId
    {
      get
      {
        return m_PlaceholderExtenderTemplateId ?? DEFAULT_PLACEHOLDER_EXTENDER_TEMPLATE_ID;
      }
      set
      {
        m_PlaceholderExtenderTemplateId = value;
      }
    }

    public ResolvePlaceholderExtenderAllowedControls()
      : this(StaticExperienceEditorServiceFetcher.GetService<ILinkDatabaseWrapper>())
    {
    }

    public ResolvePlaceholderExtenderAllowedControls(ILinkDatabaseWrapper p_LinkDatabaseWrapper)
    {
      Precondition.NotNull(p_LinkDatabaseWrapper, () => p_LinkDatabaseWrapper);

      m_LinkDatabaseWrapper = p_LinkDatabaseWrapper;
    }

    public void Process(ResolvePlaceholderAllowedControlsArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);
      Precondition.NotNull(p_Args.PlaceholderItem, "The property \"PlaceholderItem\" in the provided arguments should not be null.");

      IDatabaseWrapper database = p_Args.PlaceholderItem.Database;

      if (database != null)
      {
        // Each step drops what cannot be used: referrer entries with no ID, IDs that load no item,
        // referrers on another template, empty field entries and references that load no item.
        IList<IAldevelIItem> allowedControls  = GetItemReferencesForPlaceholderItem(database, p_Args.PlaceholderItem)
          .Where(ItemReferenceShouldBeProcessed)
          .SelectMany(itemReference => GetAllowedControlItemsForItemReference(database, itemReference))
          .ToList();
        if (allowedControls.Any())
        {
          // Union keeps entries added by earlier processors first, drops duplicates and replaces
          // the list with a new one.
          p_Args.AllowedControlsItems = p_Args.AllowedControlsItems.Union(allowedControls).ToList();
        }
      }
      else
      {
        s_Logger.Error("Error when processing the arguments: The PlaceholderItem \"{0}\" has no database. The processor will be ignored.", p_Args.PlaceholderItem.ID.ToString());
      }
    }

    private IEnumerable<IAldevelIItem> GetItemReferencesForPlaceholderItem(IDatabaseWrapper p_Database, IAldevelIItem p_PlaceholderItem)
    {
      return m_LinkDatabaseWrapper.GetReferrers(p_PlaceholderItem)
        .Where(reference => reference != null && !ID.IsNullOrEmpty(reference.ItemId))
        .Select(reference => p_Database.GetItem(reference.ItemId.ToString()))
        .Where(item => item != null);
    }

    private bool ItemReferenceShouldBeProcessed(IAldevelIItem p_Item)
    {
      // The template ID is compared ignoring case against the configured template ID string.
      return p_Item.TemplateID.EqualsIgnoreCase(PlaceholderExtenderTemplateId);
    }

    private IEnumerable<IAldevelIItem> GetAllowedControlItemsForItemReference(IDatabaseWrapper p_Database, IAldevelIItem p_ItemReference)
    {
      return p_ItemReference.GetFieldValue(ALLOWED_CONTROLS_FIELD_NAME)
        .SplitPipeSeparatedString()
        .Where(allowedControl => !string.IsNullOrEmpty(allowedControl))
        .Select(p_Database.GetItem)
        .Where(item => item != null);
    }

    /// <summary>
    /// Inside a static field initializer, GetCurrentMethod returns the type initializer, so
    /// DeclaringType names this class for the logger.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);    
  }
}
