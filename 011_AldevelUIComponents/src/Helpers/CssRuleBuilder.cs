/*
 * Formats one CSS rule as text: the selector with an opening brace, then each declaration on its
 * own line ending in exactly one semicolon, then a closing brace.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using Aldevel.Framework.Log;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Components.Helpers
{
  public class CssRuleBuilder
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    public string BuildCssRule(String p_Selector, IEnumerable<String> p_CssDeclarations)
    {
      s_Logger.TraceEntering("BuildCssRule");

      // An empty selector is rejected, but an empty declaration list is accepted and yields a rule
      // holding only the braces.
      Precondition.NotEmpty(() => p_Selector);
      Precondition.NotNull(() => p_CssDeclarations);

      var builder = new StringBuilder();
      builder.AppendLine(p_Selector + " {");
      // TrimEnd strips every trailing semicolon before one is appended, so "color: red;;" comes
      // out as "color: red;".
      foreach (var _cssDeclaration in p_CssDeclarations)
      {
        //We trim out the semi-colon at the end since we add them up manually afterward
        builder.AppendLine(_cssDeclaration.TrimEnd(';') + ";");
      }
      builder.AppendLine("}");

      s_Logger.TraceExiting("BuildCssRule");

      return builder.ToString();
    }
  }
}
