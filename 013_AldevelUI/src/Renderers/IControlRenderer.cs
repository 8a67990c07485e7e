using System;
using System.Web;
using System.Web.UI;

namespace Aldevel.UI.Renderers
{
  /// <summary>
  /// Interface for a Renderer that operates on a ControlModel.
  /// </summary>
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IControlRenderer
  {
    /// <summary>
    /// Renders the current Control and retrieves its content.
    /// IMPORTANT: This method will render the actual HTML OUTER ELEMENT generated
    /// by the renderer and retrieve its content.
    /// For example, in a framework version that extends the following HTML structure :
    /// <div class="myControl">
    ///   <div class="title">Some text</p>
    /// </div>
    /// This method will actually render the 'div' tags and retrieve the code they contain.
    /// If you need to render the control without rendering the actual framework HTML outer element,
    /// please consider using the <see cref="RenderContent(HtmlTextWriter)"/> method instead.
    /// </summary>
    /// <returns>
    /// The HtmlString representing the result of the Control's rendering.
    /// </returns>
    HtmlString Render();

    /// <summary>
    /// Renders the content using an HtmlTextWriter. Use this if you wish to render the framework code as part of your response.
    /// Use this method if you wish for the framework rendering to render only its content, WITHOUT the HTML outer element
    /// it normally generates (defined by <see cref="GetOuterElementTagName"/>).
    /// For example, in a framework version that extends the following HTML structure :
    /// <div class="myControl">
    ///   <div class="title">Some text</p>
    /// </div>
    /// This method will NOT render the default 'div' tags it normally generates in all cases.
    /// If you wish the class to render its OUTER HTML his element along with its content, please
    /// consider using the <see cref="RenderContent(HtmlTextWriter,bool)"/> method instead.
    /// </summary>
    /// <param name="p_Writer">
    /// Writer used to render the current content.
    /// It can be another control HtmlGenericControl (which derives from Control) or simply the Response.Output.
    /// </param>
    void RenderContent(HtmlTextWriter p_Writer);

    /// <summary>
    /// Renders the content using an HtmlTextWriter. Use this if you wish to render the framework code as part of your response.
    /// Use this method if you wish for the framework rendering to render only its content, WITHOUT the HTML outer element
    /// it normally generates (defined by <see cref="GetOuterElementTagName"/>).
    /// For example, in a framework version that extends the following HTML structure :
    /// <div class="myControl">
    ///   <div class="title">Some text</p>
    /// </div>
    /// It will render the default 'div' tags it normally generates for the outer HTML element if the second parameter is set to true.
    /// </summary>
    /// <param name="p_Writer">
    /// Writer used to render the current content.
    /// It can be another control HtmlGenericControl (which derives from Control) or simply the Response.Output.
    /// </param>
    /// <param name="p_RenderOuterElement">Indicate wether or not to render the control's outer element.</param>
    void RenderContent(HtmlTextWriter p_Writer, bool p_RenderOuterElement);
  }
}
