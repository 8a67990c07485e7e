/*
 * Configures a rule macro dialog that lets the user pick range boundaries. The constructors set
 * the dialog's title and prompt, and the override tells the OperatorMacro base which fixed folder
 * item to read the choices from.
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
    public class RangeOperatorMacro : OperatorMacro
    {
        #region Constructors

        /// <summary>
        /// Chains to the injectable constructor with new concrete helper and Sheer response
        /// instances.
        /// </summary>
        public RangeOperatorMacro()
            : this(new SitecoreHelper(), new SheerResponseWrapper())
        {
        }

        public RangeOperatorMacro(ISitecoreHelper p_SitecoreHelper, ISheerResponse p_SheerResponse)
            : base(p_SitecoreHelper, p_SheerResponse)
        {
            Title = "Select Boundaries";
            Text = "Select the boundaries you want to include/exclude.";
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Returns null when the database has no item with this ID, so the base receives no folder
        /// instead of a wrapper.
        /// </summary>
        protected override Item GetOptionsOperatorsFolderItem(ISitecoreHelper p_SitecoreHelper)
        {
            var operatorsFolder = p_SitecoreHelper.GetDatabase().GetItem("{7F53A51C-054B-4277-A17F-8D4CDF47DE8A}");
            return operatorsFolder != null ? operatorsFolder.SitecoreItem : null;
        }

        #endregion Methods
    }
}
