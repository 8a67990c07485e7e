using System;
using System.IO;
using System.Linq.Expressions;
using System.Web;
using System.Web.UI;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.UI.Renderers.Helpers;
using Sitecore;

namespace Aldevel.UI.Renderers
{
  /// <summary>
  /// Renders the <see cref="Aldevel.UI.Renderers.ErrorSummaryRenderer"/> with a tooltip.
  /// </summary>
  /// <remarks>This is useful for place it directly inside the rendering on Page Editor.</remarks>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class ErrorSummaryTooltipRenderer : IControlRenderer
  {
    #region Constants

    private const string ERROR_MESSAGE = "Error";

    private const string WARNING_MESSAGE = "Warning";

    #endregion Constants

    #region Private members

    private readonly ISitecoreContext m_SitecoreContext;
    private readonly IErrorSummaryRendererHelper m_Helper;
    private readonly ErrorReport m_Report;
    private readonly bool m_ShowErrors;
    private readonly bool m_ShowWarnings;
    private readonly IControlRenderer m_ErrorSummaryRenderer;

    #endregion Private members

    #region Constructor

    /// <summary>
    /// Production constructor. It builds the inner summary renderer from the same report and flags,
    /// so the tooltip and its body agree on what is shown.
    /// </summary>
    public ErrorSummaryTooltipRenderer(ErrorReport p_Report, bool p_ShowErrors, bool p_ShowWarnings)
      : this(new SitecoreContextWrapper(), new ErrorSummaryRendererHelper(), new ErrorSummaryRenderer(p_Report, p_ShowErrors, p_ShowWarnings), p_Report, p_ShowErrors, p_ShowWarnings)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ErrorSummaryTooltipRenderer"/> class.
    /// </summary>
    /// <param name="p_SitecoreContext">The sitecore context.</param>
    /// <param name="p_ErrorSummaryRendererHelper">The error summary renderer helper.</param>
    /// <param name="p_ErrorSummaryRenderer">The error summary renderer.</param>
    /// <param name="p_Report">The error report.</param>
    /// <param name="p_ShowErrors">If <c>true</c>, will show errors.</param>
    /// <param name="p_ShowWarnings">If <c>true</c>, will show warnings.</param>
    internal ErrorSummaryTooltipRenderer(ISitecoreContext p_SitecoreContext, IErrorSummaryRendererHelper p_ErrorSummaryRendererHelper, IControlRenderer p_ErrorSummaryRenderer, ErrorReport p_Report, bool p_ShowErrors, bool p_ShowWarnings)
    {
      // All four collaborators are required. The show flags may be any combination; with both
      // false nothing is rendered.
      Precondition.NotNull(p_SitecoreContext, () => () => p_SitecoreContext);
      Precondition.NotNull(p_ErrorSummaryRendererHelper, () => () => p_ErrorSummaryRendererHelper);
      Precondition.NotNull(p_Report, () => () => p_Report);
      Precondition.NotNull(p_ErrorSummaryRenderer, () => () => p_ErrorSummaryRenderer);

      m_SitecoreContext = p_SitecoreContext;

      m_Helper = p_ErrorSummaryRendererHelper;
      m_Report = p_Report;
      m_ShowErrors = p_ShowErrors;
      m_ShowWarnings = p_ShowWarnings;
      m_ErrorSummaryRenderer = p_ErrorSummaryRenderer;
    }

    #endregion Constructor

    #region IControlRenderer inherited Members

    /// <summary>
    /// Returns the Aldevel error summary tooltip Html.
    /// </summary>
    /// <returns>
    /// The <see cref="HtmlString"/> to render.
    /// </returns>
    public HtmlString Render()
    {
      // The output is buffered into a string so it can be returned as an HtmlString. This path
      // always includes the outer div.
      using (var l_StringWriter = new StringWriter())
      {
        using (var l_Writer =  new HtmlTextWriter(l_StringWriter))
        {
          RenderContent(l_Writer, true);

          // Flush before reading the StringWriter so all buffered markup is in the string.
          l_Writer.Flush();

          return new HtmlString(l_StringWriter.ToString());
        }
      }
    }

    /// <summary>
    /// Render the error summary tooltip content to send it to the provided <see cref="HtmlTextWriter"/>
    /// </summary>
    /// <param name="p_Writer">The writer for where to write the rendering content.</param>
    public void RenderContent(HtmlTextWriter p_Writer)
    {
      // Writes straight into the caller's writer without the wrapping div.
      RenderContent(p_Writer,false);
    }

    /// <summary>
    /// Render the error summary tooltip content to send it to the provided <see cref="HtmlTextWriter"/>
    /// </summary>
    /// <param name="p_Writer">The writer for where to write the rendering content.</param>
    /// <param name="p_RenderOuterElement">If <c>true</c>, also renders the outer element.</param>
    public void RenderContent(HtmlTextWriter p_Writer, bool p_RenderOuterElement)
    {
      Precondition.NotNull(p_Writer, () => () => p_Writer);

      // Writes nothing unless editing in the Page Editor and the report has something that the
      // flags allow to be shown.
      if (m_Helper.ShouldDisplayErrorSummary(m_SitecoreContext, m_Report, m_ShowErrors, m_ShowWarnings))
      {
        RenderErrorSummaryTooltip(p_Writer, p_RenderOuterElement);
      }
    }

    #endregion IControlRenderer inherited Members

    #region Private Methods

    private void RenderErrorSummaryTooltip(HtmlTextWriter p_Writer, bool p_RenderOuterElement)
    {
      if (p_RenderOuterElement)
      {
        RenderTooltipWithOuterElement(p_Writer);
      }
      else
      {
        RenderTooltipWithoutOuterElement(p_Writer);        
      }
    }

    private void RenderTooltipWithOuterElement(HtmlTextWriter p_Writer)
    {
      p_Writer.RenderBeginTag(HtmlTextWriterTag.Div);

      RenderTooltipWithoutOuterElement(p_Writer);

      p_Writer.RenderEndTag();
    }

    private void RenderTooltipWithoutOuterElement(HtmlTextWriter p_Writer)
    {
      RenderTooltipTitle(p_Writer);

      RenderTooltip(p_Writer);
    }

    private void RenderTooltipTitle(HtmlTextWriter p_Writer)
    {
      // Warning styling is the default. Errors take precedence when both errors and warnings are
      // present and shown.
      var l_Message = WARNING_MESSAGE;
      var l_Class = "aldevel-sort-field-warning";

      if (m_Helper.ShouldDisplayErrors(m_Report, m_ShowErrors))
      {
        l_Message = ERROR_MESSAGE;
        l_Class = "aldevel-sort-field-error";
      }

      p_Writer.AddAttribute(HtmlTextWriterAttribute.Class, l_Class);
      p_Writer.RenderBeginTag(HtmlTextWriterTag.Span);

      p_Writer.Write(l_Message);

      p_Writer.RenderEndTag();
    }

    private void RenderTooltip(HtmlTextWriter p_Writer)
    {
      // Uses the same error-over-warning rule as the title, so the title and body classes always
      // match.
      var l_Class = m_Helper.ShouldDisplayErrors(m_Report, m_ShowErrors) ? "aldevel-sort-field-error-tooltip" : "aldevel-sort-field-warning-tooltip";

      p_Writer.AddAttribute(HtmlTextWriterAttribute.Class, l_Class);
      p_Writer.RenderBeginTag(HtmlTextWriterTag.Div);

      // The inner summary always renders its own outer element, nested inside the tooltip div.
      m_ErrorSummaryRenderer.RenderContent(p_Writer,true);

      p_Writer.RenderEndTag();
    }

    #endregion Private Methods
  }
}
