/*
 * Opens an item selection dialog when an editor sets the operator of a rule. The subclass supplies
 * the operators folder that serves as the dialog's root, and the operator ID already stored in the
 * rule is preselected.
 */
using System.Xml.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.UI.Helpers;
using Sitecore.Data.Items;
using Sitecore.Rules.RuleMacros;
using Sitecore.Shell.Applications.Dialogs.ItemLister;
using Sitecore.Text;

namespace Aldevel.UI.Rules.Macros
{
    /// <summary>
    /// Lets the editor pick a rule's operator among the children of an operators folder.
    /// </summary>
    [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public abstract class OperatorMacro : IRuleMacro
    {
        private readonly ISitecoreHelper m_SitecoreHelper;
        private readonly ISheerResponse m_SheerResponse;

        protected OperatorMacro(ISitecoreHelper p_SitecoreHelper, ISheerResponse p_SheerResponse)
        {
            Precondition.NotNull(p_SitecoreHelper, () => p_SitecoreHelper);
            Precondition.NotNull(p_SheerResponse, () => p_SheerResponse);

            m_SitecoreHelper = p_SitecoreHelper;
            m_SheerResponse = p_SheerResponse;
        }

        public string Title { get; set; }

        public string Text { get; set; }

        public void Execute(XElement p_Element, string p_Name, UrlString p_Parameters, string p_Value)
        {
            Item operatorsFolder = GetOptionsOperatorsFolderItem(m_SitecoreHelper);
            var options = new SelectItemOptions {
                Title = Title,
                Text = Text,
                Root = operatorsFolder,
                SelectedItem = operatorsFolder != null && !string.IsNullOrEmpty(p_Value) ? operatorsFolder.Database.GetItem(p_Value) : null
            };
            // The options are passed as the dialog URL, and the dialog is shown modally at a fixed
            // 1200 by 700 pixels.
            m_SheerResponse.ShowModalDialog(options.ToUrlString().ToString(), "1200px", "700px", "", true);
        }

        protected abstract Item GetOptionsOperatorsFolderItem(ISitecoreHelper p_SitecoreHelper);
    }
}
