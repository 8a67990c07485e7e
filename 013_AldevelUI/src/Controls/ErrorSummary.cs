/*
 * Shows an element that lists a component's configuration errors and warnings, only in the page
 * editor. The Visible getter asks the component for its configuration report to decide whether to
 * show anything. RenderContents asks for the report again and hands it to ErrorSummaryRenderer
 * together with the two show flags.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.UI.Renderers;
using System;
using System.Web.UI;

namespace Aldevel.UI.Controls
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class ErrorSummary : BoundToComponent
    {
        private readonly ISitecoreContext m_SitecoreContext;
        private readonly ILocalizedStringFetcher m_Labels;

        public bool ShowErrors { get; set; }
        public bool ShowWarnings { get; set; }

        public override bool Visible
        {
            // Shown only while editing in the page editor, with a component, and with a report
            // issue the flags allow. For example, a report with warnings only and ShowWarnings
            // false stays hidden.
            get
            {
                var visible = false;
                if (m_SitecoreContext.IsEditingInPageEditor() && Component != null)
                {
                    var report = Component.GetConfigurationReport();
                    visible = (report.HasErrors && ShowErrors) || (report.HasWarnings && ShowWarnings);
                }
                return visible && base.Visible;
            }
            set
            {
                // Setting the property only changes the base flag, and the getter still applies
                // the report check on top of it.
                base.Visible = value;
            }
        }

        public ErrorSummary()
            : base("ul")
        {
            CssClass = "errorreport";
            ShowErrors = true;
            ShowWarnings = true;
            m_SitecoreContext = new SitecoreContextWrapper();
            m_Labels = LocalizedStringFetcherFactory.GetDefault();
        }

        protected override void RenderContents(HtmlTextWriter p_Writer)
        {
            if (Component != null)
            {
                var report = Component.GetConfigurationReport();
                var renderer = new ErrorSummaryRenderer(m_SitecoreContext, m_Labels, report, ShowErrors, ShowWarnings);
                renderer.RenderContent(p_Writer);
            }
        }
    }
}
