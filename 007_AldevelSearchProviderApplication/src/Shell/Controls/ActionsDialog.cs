/*
 * Backs a Sitecore dialog of maintenance actions; each public action method runs a matching shell
 * command that opens a wizard. The constructor checks access first, so a user who is neither an
 * administrator nor in the admin role fails as soon as the dialog is created. On load, the
 * features resolver decides which title and description the configuration synchronization entry
 * shows. It also controls whether the security model and clean-up entries are visible, which
 * happens only when cloud is enabled. The parameterless constructor supplies the Sitecore context
 * wrapper and the resolver's shared instance.
 */
using System;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Utils;

using Aldevel.SearchProvider.Applications.Utils;

using Sitecore.Web.UI.HtmlControls;
using Sitecore.Web;
using Sitecore.Web.UI.Pages;
using Sitecore.Web.UI.XmlControls;
using Sitecore.Shell.Framework.Commands;
using Aldevel.SearchProvider.Applications.Shell.Commands;

namespace Aldevel.SearchProvider.Applications.Shell.Controls
{
    #region ActionsDialog

    public class ActionsDialog : DialogForm
    {
        #region FIELDS

        /// <summary>
        /// Queried on every load for both the texts and the visibility; the answer is not cached.
        /// </summary>
        private readonly IAldevelForSitecoreFeaturesResolver m_AldevelFeaturesResolver;
        
        /// <summary>
        /// AddSynchronizationText writes to these two literals without a null check, unlike the
        /// list items below, so both must be present when the dialog loads.
        /// </summary>
        protected Literal ConfigurationTitle;

        protected Literal ConfigurationDescription;

        /// <summary>
        /// These entries may be absent. OnLoad checks each one for null and shows it only when
        /// cloud is enabled.
        /// </summary>
        protected GenericControl UpdateSecurityModelListItem;
        protected GenericControl CleanUpUnusedResourcesListItem;
        #endregion

        #region FIELDS Constants

        private const string CLOUD_CONFIGURATION_LABEL_TITLE = "Synchronize Aldevel Cloud Configuration";
        private const string CLOUD_CONFIGURATION_LABEL_DESCRIPTION = "Synchronizes the configuration between Sitecore and Aldevel Cloud.";
        private const string ON_PREM_CONFIGURATION_LABEL_TITLE = "Synchronize Aldevel Configuration";
        private const string ON_PREM_CONFIGURATION_LABEL_DESCRIPTION = "Synchronize with Aldevel Enterprise Search and Aldevel Cloud.";
        #endregion

        #region CONSTRUCTORS

        public ActionsDialog() : this(new SitecoreContextWrapper(), AldevelForSitecoreFeaturesResolver.Instance)
        {
        }

        /// <summary>
        /// Access is validated after the argument checks and before the resolver is stored, so a
        /// denied user never gets a usable dialog.
        /// </summary>
        public ActionsDialog(ISitecoreContext p_Context, IAldevelForSitecoreFeaturesResolver p_AldevelFeaturesResolver)
        {
          Precondition.NotNull(p_Context, () => p_Context);
          Precondition.NotNull(p_AldevelFeaturesResolver, () => p_AldevelFeaturesResolver);

          SecuredDialogUtilities.ValidateUserAccess(p_Context);

          m_AldevelFeaturesResolver = p_AldevelFeaturesResolver;
        }
        
        #endregion

        #region METHODS

        #region PUBLIC METHODS

        /// <summary>
        /// Each action method creates a new command object and runs it through ExecuteCommand; the
        /// methods differ only in which wizard command they use.
        /// </summary>
        public void OpenReactivateDisabledSecurityEntitiesWizard()
        {
            ExecuteCommand(new OpenReactivateDisabledSecurityEntitiesWizardCommand());
        }

        public void OpenSynchronizeCesConfigurationWizard()
        {
            ExecuteCommand(new OpenSynchronizeCesConfigurationWizardCommand());
        }

        public void OpenUpdateSecurityCacheWizard()
        {
            ExecuteCommand(new OpenUpdateSecurityCacheWizardCommand());
        }

        public void OpenUpdateSecurityModelWizard()
        {
            ExecuteCommand(new OpenUpdateSecurityModelWizardCommand());
        }
        public void OpenUpdateSpecificSecurityCacheWizard()
        {
            ExecuteCommand(new OpenUpdateSpecificSecurityCacheWizardCommand());
        }
        public void OpenCleanUpUnusedResourcesWizard()
        {
            ExecuteCommand(new OpenCleanUpUnusedResourcesWizardCommand());
        }

        #endregion

        #region PRIVATE METHODS

        protected override void OnLoad(EventArgs e)
        {
            // Base loading runs first; the texts and visibility are then set again on every load.
            base.OnLoad(e);

            AddSynchronizationText();
            if (UpdateSecurityModelListItem != null)
            {
                UpdateSecurityModelListItem.Visible = m_AldevelFeaturesResolver.IsCloudEnabled();
            }
            if (CleanUpUnusedResourcesListItem != null)
            {
                CleanUpUnusedResourcesListItem.Visible = m_AldevelFeaturesResolver.IsCloudEnabled();
            }
        }

        private void AddSynchronizationText()
        {
            if (m_AldevelFeaturesResolver.IsCloudEnabled())
            {
                ConfigurationTitle.Text = CLOUD_CONFIGURATION_LABEL_TITLE;
                ConfigurationDescription.Text = CLOUD_CONFIGURATION_LABEL_DESCRIPTION;
            }
            else
            {
                ConfigurationTitle.Text = ON_PREM_CONFIGURATION_LABEL_TITLE;
                ConfigurationDescription.Text = ON_PREM_CONFIGURATION_LABEL_DESCRIPTION;
            }
        }

        /// <summary>
        /// Passes null as the command context to Execute.
        /// </summary>
        private void ExecuteCommand(Command p_Command)
        {
            p_Command.Execute(null);
        }

        #endregion

        #endregion
    }

    #endregion
}
