using Aldevel.UI.Controls.Controls.Helpers;
using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.UI.Controls.Controls.BaseControls
{
  /// <summary>
  /// Specialized type of Label.
  /// </summary>
  public class SectionLabel : Label
  {
    /// <summary>
    /// Build an instance partialy defined with appropriate style.
    /// </summary>
    public SectionLabel()
    {
      // Bold text is applied in the constructor, so every instance starts out bold.
      this.SetBoldText();
    }
  }
}
