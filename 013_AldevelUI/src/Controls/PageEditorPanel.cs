/*
 * A Sitecore panel that calls HideBackground on itself when it is built.
 */
using Sitecore.Web.UI.HtmlControls;
using System;

namespace Aldevel.UI.Controls
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class PageEditorPanel : Panel
    {
        public PageEditorPanel()
            : base()
        {
            this.HideBackground();
        }
    }
}
