/*
 * Renders a span holding the Text value after the platform string handler has replaced its
 * content, followed by any child controls. Text is kept in the control's view state under one
 * fixed key.
 */
using System.Web.UI;
using Aldevel.Framework.Compatibility;
using Sitecore.Web.UI.HtmlControls;
using Control = Sitecore.Web.UI.HtmlControls.Control;

namespace Aldevel.SearchProvider.Applications.HtmlControls
{
  public class AldevelPlatformNameLiteral : Control
  {
    private const string TEXT_KEY = "TEXT_LITERAL_KEY";

    private readonly AldevelPlatformStringHandler m_PlatformStringHandler;

    public string Text
    {
      get
      {
        return GetViewStateString(TEXT_KEY);
      }
      set
      {
        // View state is written only when the value actually changes, so assigning the current
        // text again leaves view state untouched.
        if (value != Text)
        {
          SetViewStateString(TEXT_KEY, value);
        }
      }
    }

    public AldevelPlatformNameLiteral()
    {
      m_PlatformStringHandler = new AldevelPlatformStringHandler(AldevelForSitecoreFeaturesResolver.Instance);
    }

    protected override void DoRender(HtmlTextWriter p_Output)
    {
      p_Output.Write("<span" + ControlAttributes + ">");
      // Replacement runs at render time on the stored text, so the view state keeps the unreplaced
      // value.
      p_Output.Write(m_PlatformStringHandler.ReplaceString(Text));
      RenderChildren(p_Output);
      p_Output.Write("</span>");
    }
  }
}
