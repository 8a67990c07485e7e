/*
 * Renders an error report as nested HTML lists, and only while the page is being edited in the
 * page editor. Render wraps the output in a ul with class "errorreport", while RenderContent
 * writes just the li sections so a caller can place them in its own list. Errors come before
 * warnings, and each section is shown only when the report has entries of that kind and its flag
 * is set. A message that is itself a group renders its text and then recurses into its child
 * messages. For example, a report with errors and warnings, ShowErrors true and ShowWarnings
 * false, gives ul.errorreport > li.errors > span header + ul of messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;

using Aldevel.Framework.CNL;
using Aldevel.UI.Core.ErrorReports;
using Aldevel.UI.Core.Strings;

using Sitecore.Diagnostics;

using ISitecoreContext = Aldevel.Framework.Utils.ISitecoreContext;

namespace Aldevel.UI.Components.Renderers
{
  public class ErrorSummaryRenderer : IControlRenderer
  {
    private readonly ILocalizedStringFetcher   m_Labels;
    private readonly IErrorReport              m_Report;
    /// <summary>
    /// These two flags filter which sections render; with both false nothing is ever shown, even in
    /// the page editor.
    /// </summary>
    private readonly bool                      m_ShowErrors;
    private readonly bool                      m_ShowWarnings;
    private readonly ISitecoreContext m_SitecoreContext;

    public ErrorSummaryRenderer(ISitecoreContext p_SitecoreContext, ILocalizedStringFetcher p_LocalizedStringFetcher,
      IErrorReport p_Report, bool p_ShowErrors, bool p_ShowWarnings)
    {
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
      Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);
      Precondition.NotNull(p_Report, () => p_Report);

      m_SitecoreContext = p_SitecoreContext;
      m_Labels = p_LocalizedStringFetcher;
      m_Report = p_Report;
      m_ShowErrors = p_ShowErrors;
      m_ShowWarnings = p_ShowWarnings;
    }

    /// <summary>
    /// Returns an empty HtmlString when ShouldDisplay is false. The writer is flushed before the
    /// StringWriter is read, so buffered markup is included.
    /// </summary>
    public HtmlString Render()
    {
      using (var stringWriter = new StringWriter())
      {
        using (var writer = new HtmlTextWriter(stringWriter))
        {
          if (ShouldDisplay())
          {
            // AddAttribute must come before RenderBeginTag, because HtmlTextWriter applies pending
            // attributes to the next tag it opens.
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "errorreport");
            writer.RenderBeginTag(HtmlTextWriterTag.Ul);

            RenderContent(writer);

            writer.RenderEndTag();
          }

          writer.Flush();

          return new HtmlString(stringWriter.ToString());
        }
      }
    }

    /// <summary>
    /// Writes only li elements with no enclosing ul, so a direct caller must supply the surrounding
    /// list. It re-checks ShouldDisplay so it is also guarded when called on its own.
    /// </summary>
    public void RenderContent(HtmlTextWriter p_Writer)
    {
      Precondition.NotNull(p_Writer, () => p_Writer);

      if (ShouldDisplay())
      {
        if (m_Report.HasErrors && m_ShowErrors)
        {
          RenderSummary(p_Writer, m_Labels["Errors"], "errors", m_Report.Errors);
        }

        if (m_Report.HasWarnings && m_ShowWarnings)
        {
          RenderSummary(p_Writer, m_Labels["Warnings"], "warnings", m_Report.Warnings);
        }
      }
    }

    private void RenderSummary(HtmlTextWriter p_Writer, string p_Header, string p_HeaderStyle,
      IEnumerable<IErrorReportMessage> p_Messages)
    {
      Assert.ArgumentNotNullOrEmpty(p_Header, "p_Header");
      Assert.ArgumentNotNullOrEmpty(p_HeaderStyle, "p_HeaderStyle");
      Assert.ArgumentNotNull(p_Messages, "p_Messages");

      // p_HeaderStyle becomes the li class, which is "errors" or "warnings" as passed by
      // RenderContent.
      p_Writer.AddAttribute(HtmlTextWriterAttribute.Class, p_HeaderStyle);
      p_Writer.RenderBeginTag(HtmlTextWriterTag.Li);

      RenderHeader(p_Writer, p_Header);
      RenderMessageGroup(p_Writer, p_Messages);

      p_Writer.RenderEndTag();
    }

    private void RenderHeader(HtmlTextWriter p_Writer, string p_Header)
    {
      p_Writer.RenderBeginTag(HtmlTextWriterTag.Span);
      // Header and message texts are HTML-encoded, so markup in localized labels or messages shows
      // as text.
      p_Writer.Write(HttpUtility.HtmlEncode(p_Header));
      p_Writer.RenderEndTag();
    }

    /// <summary>
    /// An empty message sequence still produces an empty ul.
    /// </summary>
    private void RenderMessageGroup(HtmlTextWriter p_Writer, IEnumerable<IErrorReportMessage> p_Messages)
    {
      p_Writer.RenderBeginTag(HtmlTextWriterTag.Ul);

      foreach (var message in p_Messages)
      {
        RenderMessage(p_Writer, message);
      }

      p_Writer.RenderEndTag();
    }

    private void RenderMessage(HtmlTextWriter p_Writer, IErrorReportMessage p_Message)
    {
      // Group messages nest one ul per level inside their own li, so the depth of the markup
      // follows the depth of the groups.
      var reportMessageGroup = p_Message as IErrorReportMessageGroup;

      p_Writer.RenderBeginTag(HtmlTextWriterTag.Li);
      p_Writer.Write(HttpUtility.HtmlEncode(p_Message.Text));

      if (reportMessageGroup != null)
      {
        RenderMessageGroup(p_Writer, reportMessageGroup.Messages);
      }

      p_Writer.RenderEndTag();
    }

    private bool ShouldDisplay()
    {
      var result = false;

      // Outside the page editor the result stays false whatever the report holds.
      if (m_SitecoreContext.IsEditingInPageEditor())
      {
        result = (m_Report.HasErrors && m_ShowErrors) || (m_Report.HasWarnings && m_ShowWarnings);
      }

      return result;
    }
  }
}
