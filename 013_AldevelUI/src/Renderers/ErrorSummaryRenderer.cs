using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Web;
using System.Web.UI;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Sitecore.Diagnostics;
using Aldevel.UI.Renderers.Helpers;

namespace Aldevel.UI.Renderers
{
  /// <summary>
  /// Renderer used to assemble the error reports.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Rendering class")]
  public class ErrorSummaryRenderer : IControlRenderer
  {
    private readonly ILocalizedStringFetcher m_Labels;
    private readonly ErrorReport m_Report;
    private readonly bool m_ShowErrors;
    private readonly bool m_ShowWarnings;
    private readonly ISitecoreContext m_SitecoreContext;
    private readonly IErrorSummaryRendererHelper m_Helper;
 
    /// <summary>
    /// Initializes a new instance of the ErrorSummaryRenderer class.
    /// </summary>
    /// <param name="p_Report">Report data.</param>
    /// <param name="p_ShowWarnings">Determines whether the warnings should be displayed.</param>
    /// <param name="p_ShowErrors">Determines whether the errors should be displayed.</param>
    public ErrorSummaryRenderer(ErrorReport p_Report, bool p_ShowErrors, bool p_ShowWarnings) : this(new SitecoreContextWrapper(), LocalizedStringFetcherFactory.GetDefault(), new ErrorSummaryRendererHelper(), p_Report, p_ShowErrors, p_ShowWarnings)
    {
    }

    /// <summary>
    /// Initializes a new instance of the ErrorSummaryRenderer class.
    /// </summary>
    /// <param name="p_SitecoreContext"></param>
    /// <param name="p_LocalizedStringFetcher"></param>
    /// <param name="p_Report">Report data.  Must not be <c>null</c></param>
    /// <param name="p_ShowWarnings">Determines whether the warnings should be displayed.</param>
    /// <param name="p_ShowErrors">Determines whether the errors should be displayed.</param>
    public ErrorSummaryRenderer(ISitecoreContext p_SitecoreContext, ILocalizedStringFetcher p_LocalizedStringFetcher, ErrorReport p_Report, bool p_ShowErrors, bool p_ShowWarnings) : this(p_SitecoreContext, p_LocalizedStringFetcher, new ErrorSummaryRendererHelper(), p_Report, p_ShowErrors, p_ShowWarnings)
    {
    }

    internal ErrorSummaryRenderer(ISitecoreContext p_SitecoreContext, ILocalizedStringFetcher p_LocalizedStringFetcher, IErrorSummaryRendererHelper p_ErrorSummaryRendererHelper, ErrorReport p_Report, bool p_ShowErrors, bool p_ShowWarnings)
    {
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
      Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);
      Precondition.NotNull(p_ErrorSummaryRendererHelper, () => p_ErrorSummaryRendererHelper);
      Precondition.NotNull(p_Report, () => p_Report);
      
      m_SitecoreContext = p_SitecoreContext;
      m_Labels = p_LocalizedStringFetcher;
      m_Helper = p_ErrorSummaryRendererHelper;
      m_Report = p_Report;
      m_ShowErrors = p_ShowErrors;
      m_ShowWarnings = p_ShowWarnings;
    }

    /// <summary>
    /// Renders the report into an instance of HtmlString.
    /// </summary>
    /// <returns>>The report into an instance of HtmlString.</returns>
    /// <remarks>To render Helper methods in Razzor view, the return type must be the Mvc instance type of HtmlString.</remarks>
    public HtmlString Render()
    {
      // Everything is written to an in-memory buffer and wrapped as HtmlString so that Razor emits
      // it without encoding it again.
      using (StringWriter writer = new StringWriter())
      {
        using (HtmlTextWriter htmlWriter = new HtmlTextWriter(writer))
        {
          // This path always wraps the content in the outer ul element, unlike
          // RenderContent(writer), which omits it.
          RenderContent(htmlWriter, true);
          // Flushed before the buffer is read, so that any output still held by the HTML writer
          // reaches the string.
          htmlWriter.Flush();
          return new HtmlString(writer.ToString());
        }
      }
    }

    /// <summary>
    /// Renders the error summary as a string.
    /// </summary>
    /// <param name="p_Writer">Writer to output the error summary.</param>
    public void RenderContent(HtmlTextWriter p_Writer)
    {
      RenderContent(p_Writer, false);
    }

    public void RenderContent(HtmlTextWriter p_Writer, bool p_RenderOuterElement)
    {
      Precondition.NotNull(p_Writer, () => p_Writer);

      // Nothing at all is written, not even the outer element, when the helper decides the summary
      // should not be shown.
      if (m_Helper.ShouldDisplayErrorSummary(m_SitecoreContext, m_Report, m_ShowErrors, m_ShowWarnings))
      {
        RenderErrorSummary(p_Writer, p_RenderOuterElement);
      }
    }

    #region Helpers

    private void RenderErrorSummary(HtmlTextWriter p_Writer, bool p_RenderOuterElement)
    {
      if (p_RenderOuterElement)
      {
        RenderErrorSummaryWithOuterElement(p_Writer);
      }
      else
      {
        RenderErrorSummaryWithoutOuterElement(p_Writer);
      }
    }

    private void RenderErrorSummaryWithOuterElement(HtmlTextWriter p_Writer)
    {
      // Attributes must be added before RenderBeginTag, because they attach to the next tag that
      // is opened.
      p_Writer.AddAttribute(HtmlTextWriterAttribute.Class, "errorreport");
      p_Writer.RenderBeginTag(HtmlTextWriterTag.Ul);
      RenderErrorSummaryWithoutOuterElement(p_Writer);
      p_Writer.RenderEndTag();
    }

    /// <summary>
    /// Errors are always rendered before warnings; each section appears only when the helper allows
    /// it.
    /// </summary>
    private void RenderErrorSummaryWithoutOuterElement(HtmlTextWriter p_Writer)
    {
      if (m_Helper.ShouldDisplayErrors(m_Report, m_ShowErrors))
      {
        RenderErrorSummaryContent(p_Writer, m_Labels["Errors"], "errors", m_Report.Errors);
      }

      if (m_Helper.ShouldDisplayWarnings(m_Report, m_ShowWarnings))
      {
        RenderErrorSummaryContent(p_Writer, m_Labels["Warnings"], "warnings", m_Report.Warnings);
      }
    }

    private void  RenderErrorSummaryContent(HtmlTextWriter p_Writer, string p_Header, string p_HeaderStyle, IEnumerable<ErrorReport.Message> p_Messages)
    {
      Precondition.NotNull(p_Writer, () => p_Writer);
      // Empty labels are rejected, so a missing localized "Errors" or "Warnings" string fails here
      // instead of producing an empty header.
      Precondition.NotEmpty(p_Header, () => p_Header);
      Precondition.NotEmpty(p_HeaderStyle, () => p_HeaderStyle);
      Precondition.NotNull(p_Messages, () => p_Messages);

      // The class attribute lands on the li, because it is the next tag opened.
      p_Writer.AddAttribute(HtmlTextWriterAttribute.Class, p_HeaderStyle);
      p_Writer.RenderBeginTag("li");
      p_Writer.RenderBeginTag("span");
      // The header and message texts are HTML-encoded, so markup inside them shows as text.
      p_Writer.Write(HtmlUtil.HtmlEncode(p_Header));
      p_Writer.RenderEndTag();
      p_Writer.RenderBeginTag("ul");

      // An empty message list still produces the header with an empty ul.
      foreach (ErrorReport.Message message in p_Messages)
      {
        RenderMessage(p_Writer, message);
      }

      p_Writer.RenderEndTag();
      // Closes the inner ul and then the li; the begin and end tags must stay balanced.
      p_Writer.RenderEndTag();
    }

    private void RenderMessage(HtmlTextWriter p_Writer, ErrorReport.Message p_Message)
    {
      // A message group renders its own text, followed by a nested list of its children, recursing
      // to any depth.
      ErrorReport.MessageGroup messageGroup = p_Message as ErrorReport.MessageGroup;

      p_Writer.RenderBeginTag("li");
      p_Writer.Write(HtmlUtil.HtmlEncode(p_Message.Text));

      if (messageGroup != null)
      {
        p_Writer.RenderBeginTag("ul");
        foreach (ErrorReport.Message message in messageGroup.GroupMessages)
        {
          RenderMessage(p_Writer, message);
        }
        p_Writer.RenderEndTag();
      }

      p_Writer.RenderEndTag();
    }
    #endregion

  }
}
