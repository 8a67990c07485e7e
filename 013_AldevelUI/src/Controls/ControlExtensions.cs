using Aldevel.Framework.CNL;
using System;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.UI.Controls
{
  /// <summary>
  /// Provides extensions methods for the Control class.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public static class ControlExtensions
  {
    /// <summary>
    /// Sets the "display" style property to "none".
    /// </summary>
    public static void Hide(this Control p_Control)
    {
      // Each helper checks the control through Precondition before touching Style, so a null
      // control never reaches the style collection.
      Precondition.NotNull(() => p_Control);

      p_Control.Style.Add("display", "none");
    }

    /// <summary>
    /// Sets the "background" style property to "none".
    /// </summary>
    public static void HideBackground(this Control p_Control)
    {
      Precondition.NotNull(() => p_Control);

      p_Control.Style.Add("background", "none");
    }

    /// <summary>
    /// Sets the "display" style property to the value passed in parameter.
    /// </summary>
    public static void Show(this Control p_Control, string p_DisplayValue)
    {
      Precondition.NotNull(() => p_Control);

      // Unlike the setters below, the value is not checked for emptiness, so whatever display
      // value is given is written as is.
      p_Control.Style.Add("display", p_DisplayValue);
    }

    /// <summary>
    /// Sets the "font-weight" style property to "bold".
    /// </summary>
    public static void SetBoldText(this Control p_Control)
    {
      Precondition.NotNull(() => p_Control);

      p_Control.Style.Add("font-weight", "bold");
    }

    /// <summary>
    /// Sets the "float" style property to the value passed in parameter.
    /// </summary>
    public static void SetFloat(this Control p_Control, string p_FloatValue)
    {
      Precondition.NotNull(() => p_Control);
      // The value must be non-empty. Checks run in order, so a null control is reported before a
      // bad value.
      Precondition.NotEmpty(() => p_FloatValue);

      p_Control.Style.Add("float", p_FloatValue);
    }

    /// <summary>
    /// Sets the "height" style property to the value passed in parameter.
    /// </summary>
    public static void SetHeight(this Control p_Control, string p_HeightValue)
    {
      Precondition.NotNull(() => p_Control);
      Precondition.NotEmpty(() => p_HeightValue);

      p_Control.Style.Add("height", p_HeightValue);
    }

    /// <summary>
    /// Sets the "line-height" style property to the value passed in parameter.
    /// </summary>
    public static void SetLineHeight(this Control p_Control, string p_HeightValue)
    {
      Precondition.NotNull(() => p_Control);
      Precondition.NotEmpty(() => p_HeightValue);

      p_Control.Style.Add("line-height", p_HeightValue);
    }

    /// <summary>
    /// Sets the "margin" style property to the value passed in parameter.
    /// </summary>
    public static void SetMargin(this Control p_Control, string p_MarginValue)
    {
      Precondition.NotNull(() => p_Control);
      Precondition.NotEmpty(() => p_MarginValue);

      // An empty direction makes the overload below write the plain "margin" property.
      p_Control.SetMargin(p_MarginValue, "");
    }

    /// <summary>
    /// Sets the "margin" style property to the value passed in parameter.
    /// </summary>
    public static void SetMargin(this Control p_Control, string p_MarginValue, string p_Direction)
    {
      Precondition.NotNull(() => p_Control);
      Precondition.NotEmpty(() => p_MarginValue);

      // A direction of "top" gives "margin-top"; a null or empty direction gives "margin".
      string margin = String.IsNullOrEmpty(p_Direction) ? "margin" : "margin-" + p_Direction;
      p_Control.Style.Add(margin, p_MarginValue);
    }

    /// <summary>
    /// Sets the "padding" style property to the value passed in parameter.
    /// </summary>
    public static void SetPadding(this Control p_Control, string p_PaddingValue)
    {
      Precondition.NotNull(() => p_Control);
      Precondition.NotEmpty(() => p_PaddingValue);

      p_Control.Style.Add("padding", p_PaddingValue);
    }

    /// <summary>
    /// Sets the "width" style property to the value passed in parameter.
    /// </summary>
    public static void SetWidth(this Control p_Control, string p_WidthValue)
    {
      Precondition.NotNull(() => p_Control);
      Precondition.NotEmpty(() => p_WidthValue);

      p_Control.Style.Add("width", p_WidthValue);
    }
  }
}
