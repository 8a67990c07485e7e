/*
 * Post-processing step that passes fetched HTML through an IHtmlCleaner with the configured
 * StartComment and EndComment markers, and leaves the HTML untouched when those markers are
 * unusable. Parameters are checked on every call, and the message about them is logged at warning
 * level only once per process, then at debug level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Utils;

namespace Aldevel.SearchProvider.Processors.FetchPageContent.PostProcessing
{
  public class CleanHtml : IFetchPageContentHtmlPostProcessingProcessor
  {
    /// <summary>
    /// Static, so the once-only warning is shared by all CleanHtml instances.
    /// </summary>
    private static bool s_HasLoggedErrorOnce;
    private readonly IHtmlCleaner m_HtmlCleaner;

    public string StartComment { get; set; }

    public string EndComment { get; set; }

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    public CleanHtml() : this(new HtmlCleaner())
    {      
    }

    /// <summary>
    /// Lets a different IHtmlCleaner be supplied; the parameterless constructor uses HtmlCleaner.
    /// </summary>
    public CleanHtml(IHtmlCleaner p_HtmlCleaner)
    {
      Precondition.NotNull(p_HtmlCleaner, () => p_HtmlCleaner);

      m_HtmlCleaner = p_HtmlCleaner;
    }

    public void Process(FetchPageContentHtmlPostProcessingArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);

      if (this.ValidateParameters())
      {
        p_Args.HtmlContent = m_HtmlCleaner.CleanHtmlContent(p_Args.HtmlContent, this.StartComment, this.EndComment);
      }
    }

    /// <summary>
    /// Returns true only when the list of problem parameters stays empty.
    /// </summary>
    private bool ValidateParameters()
    {
      List<string> missingParameters = new List<string>();

      if (String.IsNullOrWhiteSpace(this.StartComment))
      {
        missingParameters.Add("StartComment");
      }

      if (String.IsNullOrWhiteSpace(this.EndComment))
      {
        missingParameters.Add("EndComment");
      }

      // Markers that match ignoring case, such as "x" and "X", count as both missing, and this
      // warning is logged on every call.
      if (StartComment.EqualsIgnoreCase(this.EndComment))
      {
        missingParameters.Add("StartComment");
        missingParameters.Add("EndComment");

        s_Logger.Warn("The StartComment and EndComment values are the same. Please use different values.");
      }

      if (missingParameters.Any())
      {
        LogWarningOnTheFirstOccurrence(String.Format("The \"{0}\" processor will not be executed because it is missing the following parameters: {1}.", typeof(CleanHtml).FullName, String.Join(", ", missingParameters)));
      }

      return !missingParameters.Any();
    }

    private static void LogWarningOnTheFirstOccurrence(string p_Message)
    {
      if (!s_HasLoggedErrorOnce)
      {
        s_HasLoggedErrorOnce = true;

        s_Logger.Warn(p_Message);
      }
      else
      {
        s_Logger.Debug(p_Message);
      }
    }
  }
}
