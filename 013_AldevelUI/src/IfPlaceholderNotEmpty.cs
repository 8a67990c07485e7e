/*
 * Renders its parsed child content only when every placeholder named in the pipe-separated IDs
 * property has at least one child control. A null or empty IDs value always renders.
 */
using System;
using System.Web.UI;
using Sitecore.Web;
using Sitecore.Web.UI.WebControls;

namespace Aldevel.UI
{
  [ParseChildren]
  [Obsolete( "This class will be removed in version 5 of Aldevel for Sitecore." )]
  public class IfPlaceholderNotEmpty : UserControl
  {
    public string IDs { get; set; }

    protected override void Render( HtmlTextWriter p_Writer )
    {
      if ( PlaceHoldersNotEmpty() )
      {
        base.Render( p_Writer );
      }
    }

    private bool PlaceHoldersNotEmpty()
    {
      var notEmpty = true;

      if ( !string.IsNullOrEmpty( IDs ) )
      {
        var placeholderIDs = IDs.Split( '|' );
        foreach ( var id in placeholderIDs )
        {
          // An ID that matches no Placeholder is ignored, so it never hides the content. For
          // example, with "a|b", an empty "a" hides the content even when "b" has children.
          var placeholder = WebUtil.FindControl( this, id ) as Placeholder;

          if ( placeholder != null && placeholder.Controls.Count == 0 )
          {
            notEmpty = false;
          }
        }
      }

      return notEmpty;
    }
  }
}
