/*
 * Shows a wizard page where the user enters a security entity name and picks its type, then
 * refreshes that entity's security cache entry if it exists. OnLoad fills the type list on the
 * first, non-event load. ActivePageChangingToNextPage does the check and the update, and writes
 * the outcome into the shared AldevelSecurityCacheState for later wizard pages. Any failure shows
 * an error literal and returns false.
 */
using System;
using System.Linq;
using System.Reflection;
using Aldevel.SearchProvider.Applications.States;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.Security;
using Sitecore.ContentSearch.Utilities;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
  public class UpdateSpecificSecurityCacheWizardFormPage : AbstractAldevelStatefulWizardFormPage<AldevelSecurityCacheState>
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly ISecurityCacheUpdater m_SecurityCacheUpdater;
    private readonly ISecurityEntityUtilities m_SecurityEntityUtilities;

    protected Edit EntityDescriptorName;
    protected Combobox EntityDescriptorType;
    protected Literal UnexpectedError;

    public UpdateSpecificSecurityCacheWizardFormPage()
      : this(new SecurityCacheUpdaterWrapper(), new SecurityEntityUtilities())
    {
    }

    /// <summary>
    /// Takes the updater and entity lookups as interfaces; the parameterless constructor passes the
    /// default implementations.
    /// </summary>
    public UpdateSpecificSecurityCacheWizardFormPage(ISecurityCacheUpdater p_SecurityCacheUpdater, ISecurityEntityUtilities p_UserEntityUtilities)
    {
      Precondition.NotNull(p_SecurityCacheUpdater, () => p_SecurityCacheUpdater);
      Precondition.NotNull(p_UserEntityUtilities, () => p_UserEntityUtilities);

      m_SecurityCacheUpdater = p_SecurityCacheUpdater;
      m_SecurityEntityUtilities = p_UserEntityUtilities;
    }

    protected override void OnLoad(EventArgs p_Args)
    {
      base.OnLoad(p_Args);
      // Hidden on every load, so an error from an earlier attempt disappears on the next postback.
      UnexpectedError.Visible = false;

      if (!Sitecore.Context.ClientPage.IsEvent)
      {
        // Fills the type combobox on the first load, once the layout's controls are set. Each
        // item's value is the type key passed to the updater, and its header is the display name.
        m_SecurityEntityUtilities.GetEntityTypes().Select(entityType => new ListItem
        {
          Value = entityType.Type,
          Header = entityType.Name
        }).ForEach(EntityDescriptorType.Controls.Add);
      }
    }

    public override bool ActivePageChangingToNextPage()
    {
      bool success = false;

      try
      {
        var entityName = EntityDescriptorName.Value;
        var entityType = EntityDescriptorType.Value;

        // The existence check picks the branch: an existing entity is updated at once, while a
        // missing one is only recorded.
        bool entityExists = m_SecurityEntityUtilities.EntityExists(entityName, entityType);

        if (entityExists)
        {
          m_SecurityCacheUpdater.UpdateEntity(entityName, entityType);
        }
        else
        {
          // Only the missing-entity case fills name and type in state; the type is rebuilt from
          // the selected item so later pages can show its display name.
          CurrentState.EntityName = entityName;
          CurrentState.EntityType = new SecurityEntityType
          {
            Type = EntityDescriptorType.SelectedItem.Value,
            Name = EntityDescriptorType.SelectedItem.Header
          };
        }
        
        CurrentState.EntityExists = entityExists;
        success = true;
      }
      catch (Exception exception)
      {
        // Catches any exception, including a null selected item, so success stays false.
        UnexpectedError.Visible = true;
        s_Logger.Error(exception.Message, exception);
      }

      return success;
    }
  }
}
