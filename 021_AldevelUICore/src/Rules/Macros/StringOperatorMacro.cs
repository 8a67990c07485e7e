/*
 * Configures a rule macro dialog for choosing an alphabetical comparison. The constructors set its
 * title and prompt, and the override tells the OperatorMacro base which fixed folder item supplies
 * the options.
 */
using System.Web;
using Aldevel.Framework;
using Aldevel.Framework.Serialization;
using Aldevel.Framework.Utils;
using Aldevel.UI.Core.Helpers;
using Sitecore;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Globalization;
using Sitecore.Resources;
using Sitecore.Shell.Applications.Dialogs.ItemLister;
using Sitecore.Text;
using Sitecore.Web;
using Sitecore.Web.UI.Pages;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.UI.Core.Rules.Macros
{
    public class StringOperatorMacro : OperatorMacro
    {
        #region Constructors

        /// <summary>
        /// Chains to the injectable constructor with new concrete helper and Sheer response
        /// instances.
        /// </summary>
        public StringOperatorMacro()
            : this(new SitecoreHelper(), new SheerResponseWrapper())
        {
        }

        public StringOperatorMacro(ISitecoreHelper p_SitecoreHelper, ISheerResponse p_SheerResponse)
            : base(p_SitecoreHelper, p_SheerResponse)
        {
            Title = "Select Comparison";
            Text = "Select the alphabetical comparison to use in this rule.";
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Returns null when no item with this ID exists, and otherwise the underlying Sitecore
        /// item of the wrapper.
        /// </summary>
        protected override Item GetOptionsOperatorsFolderItem(ISitecoreHelper p_SitecoreHelper)
        {
            var operatorsFolder = p_SitecoreHelper.GetDatabase().GetItem("{30A4CCA1-681C-49CE-93C8-9C44F3A94A86}");
            return operatorsFolder != null ? operatorsFolder.SitecoreItem : null;
        }

        #endregion Methods
    }
}
