using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;

namespace Aldevel.UI.Helpers
{
    /// <summary>
    /// A class to build a CSS rule from a selector and a CSS block.
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class CssRuleBuilder
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Builds a CSS rule with a selector and a set of CSS declarations.
        /// </summary>
        /// <param name="p_Selector">
        /// The selector applied on the rule.
        /// </param>
        /// <param name="p_CssDeclarations">
        /// The declaration appliad to the rule.
        /// </param>
        /// <returns>
        /// The CSS rule as a string.
        /// </returns>
        public string BuildCssRule(string p_Selector, IEnumerable<string> p_CssDeclarations)
        {
            // Output shape: selector, then " {", one declaration per line, then "}". For example,
            // "a" with ["color:red;;"] gives "a {\ncolor:red;\n}\n".
            s_Logger.TraceEntering("BuildCssRule");

            Precondition.NotEmpty(p_Selector, () => p_Selector);
            Precondition.NotNull(p_CssDeclarations, () => p_CssDeclarations);

            StringBuilder styleBuilder = new StringBuilder();
            styleBuilder.AppendLine(p_Selector + " {");

            foreach (string cssDeclaration in p_CssDeclarations)
            {
                // Trailing semicolons are trimmed before exactly one is appended, so declarations
                // with or without ";" both end with a single one.
                styleBuilder.AppendLine(cssDeclaration.TrimEnd(';') + ";");
            }

            styleBuilder.AppendLine("}");

            s_Logger.TraceExiting("BuildCssRule");

            return styleBuilder.ToString();
        }
    }
}
