/*
 * Turns a log stream into HTML. GetLogFileContent sets up an HtmlTextWriter over a string buffer
 * and passes it to ConfigureLogForDisplay, which writes one div per log line with a CSS class
 * chosen from level keywords found in that line. Any exception raised while reading is logged and
 * becomes an error div appended after whatever was already written, so the caller always gets a
 * string back.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.UI;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;

namespace Aldevel.SearchProvider.Applications.Admin
{
  /// <summary>
  /// Class to view the log.
  /// </summary>
  public class LogViewer {
    public const string CSS_DEBUG_STYLE_CLASS = "debug";
    public const string CSS_ERROR_STYLE_CLASS = "error";
    public const string CSS_INFO_STYLE_CLASS = "info";
    public const string CSS_WARNING_STYLE_CLASS = "warn";
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// Level keywords are matched case-sensitively as plain substrings anywhere in a line, not only
    /// in a level column.
    /// </summary>
    private static readonly IEnumerable<string> s_NormalStates = new List<string> { "INFO", "VERBOSE" };
    private static readonly IEnumerable<string> s_DebugStates = new List<string> { "TRACE", "DEBUG" };
    private static readonly IEnumerable<string> s_WarningStates = new List<string> { "WARN" };
    private static readonly IEnumerable<string> s_ErrorStates = new List<string> { "ERROR" };

    /// <summary>
    /// Gets the log file content.
    /// </summary>
    /// <param name="p_FileStream">The text of the log.</param>
    /// <returns>The HTML to display.</returns>
    public string GetLogFileContent(Stream p_FileStream) {
      s_Logger.TraceEntering("GetLogFileContent");
      string result;

      Precondition.NotNull(p_FileStream, () => p_FileStream);

      using (var writer = new StringWriter()) {
        var htmlTextWriter = new HtmlTextWriter(writer);
        try {
          ConfigureLogForDisplay(p_FileStream, htmlTextWriter);
        }
        catch (System.Exception e) {
          s_Logger.Debug("An error occurred while loading the file: {0}", e);
          // Lines rendered before the failure stay in the output, and this error div comes after
          // them.
          htmlTextWriter.AddAttribute(HtmlTextWriterAttribute.Class, CSS_ERROR_STYLE_CLASS);
          htmlTextWriter.RenderBeginTag(HtmlTextWriterTag.Div);
          htmlTextWriter.Write("An error occurred while loading the file.");
          htmlTextWriter.RenderEndTag();
        }
        result = writer.ToString();
      }

      s_Logger.TraceExiting("GetLogFileContent");

      return result;
    }

    /// <summary>
    /// Formats the log file content to a displayable format. Uses colors for the state of the log.
    /// </summary>
    /// <param name="p_FileStream">The file to log.</param>
    /// <param name="p_HtmlWriter">Where to write the divs.</param>
    private void ConfigureLogForDisplay(Stream p_FileStream, HtmlTextWriter p_HtmlWriter) {
      Precondition.NotNull(p_FileStream, () => p_FileStream);

      // Disposing the StreamReader also closes the caller's stream, so the stream cannot be reused
      // after this call.
      using (var streamReader = new StreamReader(p_FileStream)) {
        string line;
        // Declared outside the loop so that a line with no level keyword, such as a stack trace
        // line, keeps the class of the line before it. Lines that come before any keyword get the
        // info class.
        var classStyle = CSS_INFO_STYLE_CLASS;
        while ((line = streamReader.ReadLine()) != null) {
          // The checks run in this order, so a line holding both DEBUG and ERROR is styled as
          // debug, and one holding INFO and WARN is styled as info.
          if (s_DebugStates.Any(state => line.Contains(state))) {
            classStyle = CSS_DEBUG_STYLE_CLASS;
          } else if (s_NormalStates.Any(state => line.Contains(state))) {
            classStyle = CSS_INFO_STYLE_CLASS;
          } else if (s_WarningStates.Any(state => line.Contains(state))) {
            classStyle = CSS_WARNING_STYLE_CLASS;
          } else if (s_ErrorStates.Any(state => line.Contains(state))) {
            classStyle = CSS_ERROR_STYLE_CLASS;
          }
          p_HtmlWriter.AddAttribute(HtmlTextWriterAttribute.Class, classStyle);
          p_HtmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
          // Encoding stops log text such as angle brackets from being read as markup.
          p_HtmlWriter.WriteEncodedText(line);
          p_HtmlWriter.RenderEndTag();
        }
      }
    }
  }
}
