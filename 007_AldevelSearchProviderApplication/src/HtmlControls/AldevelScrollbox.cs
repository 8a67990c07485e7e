using Sitecore.Web.UI.HtmlControls;

namespace Aldevel.SearchProvider.Applications.HtmlControls
{
  /// <summary>
  /// Scrollbox variant that adds its own CSS class and drops inline padding.
  /// </summary>
  public class AldevelScrollbox : Scrollbox
  {
    public AldevelScrollbox()
    {
      // Leading space appends to any existing classes instead of replacing them.
      Class += " aldevelScrollbox";
      // An inline padding would override padding set by the aldevelScrollbox class.
      Style.Remove("padding");
    }
  }
}
