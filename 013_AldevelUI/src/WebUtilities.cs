using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Aldevel.Framework.CNL;
using Aldevel.Framework.SearchService;
using Sitecore.Diagnostics;

namespace Aldevel.UI
{
  /// <summary>
  /// Provides a set of utility methods related to Web.
  /// </summary>
  [Obsolete( "This class will be removed in version 5 of Aldevel for Sitecore." )]
  public static class WebUtilities
  {
    /// <summary>
    /// Finds the first ancestor of the provided control matching the provided generic type. 
    /// </summary>
    /// <typeparam name="T">Control type.</typeparam>
    /// <param name="p_Control">Child control of interest.</param>
    public static T FindParent<T>( Control p_Control ) where T : Control
    {
      // The search starts from the parent, so p_Control itself is never returned even when it is a
      // T. Returns null when p_Control is null or no ancestor matches.
      var control = p_Control;
      Control parentControl = null;
      while ( ( control != null ) )
      {
        parentControl = control.Parent;
        if ( ( ( parentControl != null ) && ( parentControl is T ) ) )
        {
          return ( T )parentControl;
        }

        control = control.Parent;
      }

      return default( T );
    }

    /// <summary>
    /// Highlights the provided text according to the provided highlights list.
    /// </summary>
    /// <remarks>
    /// Highlights are added using span tags with their class attribute set to 'highlight'.
    /// </remarks>
    /// <param name="p_Text">Text to highlight.</param>
    /// <param name="p_Highlights">Highlights returned by the search engine.</param>
    public static string Highlight( string p_Text, IEnumerable<Highlight> p_Highlights )
    {
      return Highlight( p_Text, p_Highlights, "<span class=\"highlight\">", "</span>" );
    }
     
    /// <summary>
    /// Highlights the provided text according to the provided highlights list.
    /// </summary>
    /// <param name="p_Text">Text to highlight.</param>
    /// <param name="p_Highlights">Highlights returned by the search engine.</param>
    public static string Highlight( string p_Text, IEnumerable<Highlight> p_Highlights, string p_HighlightOpeningElement, string p_HighlightClosingElement )
    {
      Precondition.NotEmpty( p_HighlightOpeningElement, () => p_HighlightOpeningElement );
      Precondition.NotEmpty( p_HighlightClosingElement, () => p_HighlightClosingElement );

      string text = p_Text;

      if ( !string.IsNullOrEmpty( text ) && p_Highlights != null )
      {
        // We start by the highlights located at the end of the text to not change the offset of the other highlights
        foreach ( var highlight in p_Highlights.OrderByDescending( highlight => highlight.Offset ) )
        {
          var highlightLength = highlight.Length;
          if ( highlight.Offset < text.Length )
          {
            // Highlights running past the end are clipped. For text of length 10, offset 7 and
            // length 5 wrap only the last 3 characters. Offsets at or past the end are skipped.
            if ( ( highlight.Offset + highlight.Length ) >= text.Length )
            {
              highlightLength = text.Length - highlight.Offset;
            }

            // The closing element goes in first, so highlight.Offset still points at the original
            // character when the opening element is inserted.
            text = text.Insert( highlight.Offset + highlightLength, p_HighlightClosingElement );
            text = text.Insert( highlight.Offset, p_HighlightOpeningElement );
          }
        }
      }

      // A null p_Text returns an empty string.
      return text ?? "";
    }
  }
}
