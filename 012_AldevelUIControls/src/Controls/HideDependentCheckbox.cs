/*
 * A Sheer checkbox marked with CustomFields.IHideDependentField; once the base load has run, it
 * passes itself to DependentFieldHelper.SetControlProperties.
 */
using System;
using Aldevel.UI.Controls.Controls.Helpers;
using Sitecore.Shell.Applications.ContentEditor;
using Checkbox = Sitecore.Web.UI.HtmlControls.Checkbox;

namespace Aldevel.UI.Controls.Controls
{
    public class HideDependentCheckbox : Checkbox, CustomFields.IHideDependentField
    {
        protected override void OnLoad(EventArgs p_EventArgs)
        {
            base.OnLoad(p_EventArgs);
            DependentFieldHelper.SetControlProperties(this);
        }
    }
}
