/*
 * Extension methods that set single inline CSS properties on Sitecore HTML controls by adding
 * entries to their Style collection. Every method rejects a null control, and most also reject an
 * empty value. Both SetMargin overloads write through one code path.
 */
using Aldevel.Framework.CNL;
using Sitecore.StringExtensions;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.UI.Controls.Controls.Helpers
{
  public static class ControlExtensions
  {
    /// <summary>
    /// Hides the control through inline style; Show writes the display value back.
    /// </summary>
    public static void Hide(this Control p_Control)
    {
      Precondition.NotNull(p_Control, () => p_Control);

      p_Control.Style.Add("display", "none");
    }

    public static void HideBackground(this Control p_Control)
    {
      Precondition.NotNull(p_Control, () => p_Control);

      p_Control.Style.Add("background", "none");
    }

    public static void SetBoldText(this Control p_Control)
    {
      Precondition.NotNull(p_Control, () => p_Control);

      p_Control.Style.Add("font-weight", "bold");
    }

    /// <summary>
    /// Writes the value as given, with no check against the valid CSS float keywords; callers pass
    /// both "left" and "Left".
    /// </summary>
    public static void SetFloat(this Control p_Control, string p_FloatValue)
    {
      Precondition.NotNull(p_Control, () => p_Control);
      Precondition.NotEmpty(p_FloatValue, () => p_FloatValue);

      p_Control.Style.Add("float", p_FloatValue);
    }

    public static void SetHeight(this Control p_Control, string p_HeightValue)
    {
      Precondition.NotNull(p_Control, () => p_Control);
      Precondition.NotEmpty(p_HeightValue, () => p_HeightValue);

      p_Control.Style.Add("height", p_HeightValue);
    }

    public static void SetLineHeight(this Control p_Control, string p_HeightValue)
    {
      Precondition.NotNull(p_Control, () => p_Control);
      Precondition.NotEmpty(p_HeightValue, () => p_HeightValue);

      p_Control.Style.Add("line-height", p_HeightValue);
    }

    /// <summary>
    /// Passes an empty direction, so the property written is plain "margin".
    /// </summary>
    public static void SetMargin(this Control p_Control, string p_MarginValue)
    {
      Precondition.NotNull(p_Control, () => p_Control);
      Precondition.NotEmpty(p_MarginValue, () => p_MarginValue);

      SetMargin(p_Control, p_MarginValue, "");
    }

    public static void SetMargin(this Control p_Control, string p_MarginValue, string p_Direction)
    {
      Precondition.NotNull(p_Control, () => p_Control);
      Precondition.NotEmpty(p_MarginValue, () => p_MarginValue);

      // An empty or null direction gives "margin"; "left" gives "margin-left".
      string propertyName = string.IsNullOrEmpty(p_Direction) ? "margin" : "margin-{0}".FormatWith(p_Direction);
      p_Control.Style.Add(propertyName, p_MarginValue);
    }

    public static void SetPadding(this Control p_Control, string p_PaddingValue)
    {
      Precondition.NotNull(p_Control, () => p_Control);
      Precondition.NotEmpty(p_PaddingValue, () => p_PaddingValue);

      p_Control.Style.Add("padding", p_PaddingValue);
    }

    public static void SetWidth(this Control p_Control, string p_WidthValue)
    {
      Precondition.NotNull(p_Control, () => p_Control);
      Precondition.NotEmpty(p_WidthValue, () => p_WidthValue);

      p_Control.Style.Add("width", p_WidthValue);
    }

    /// <summary>
    /// Unlike the setters, this one has no empty-value check, so an empty string is passed straight
    /// to the display property.
    /// </summary>
    public static void Show(this Control p_Control, string p_DisplayValue)
    {
      Precondition.NotNull(p_Control, () => p_Control);

      p_Control.Style.Add("display", p_DisplayValue);
    }
  }
}
