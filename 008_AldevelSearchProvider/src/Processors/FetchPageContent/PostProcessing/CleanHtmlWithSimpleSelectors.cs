/*
 * Older post-processing step that cleans fetched HTML with a list of simple selectors, delegating
 * the work to an IHtmlCleanerWithSimpleSelectors. Selectors are added one at a time from XML nodes
 * through AddSelector; with none added, Process does nothing. Errors during cleaning are logged
 * and swallowed, so the HTML keeps its previous value and the pipeline continues.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.Utils;

namespace Aldevel.SearchProvider.Processors.FetchPageContent.PostProcessing
{
  [Obsolete("This processor is deprecated. Use \"Aldevel.SearchProvider.Processors.FetchPageContent.PostProcessing.CleanHtml\" instead, or use an IPE (see https://docs.example/l3me7215/).")]
  public class CleanHtmlWithSimpleSelectors : IFetchPageContentHtmlPostProcessingProcessor
  {
    private readonly IHtmlCleanerWithSimpleSelectors m_HtmlCleanerWithSimpleSelectors;
    public List<string> Selectors { get; set; }
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Internal so another cleaner can be injected from within the assembly; the public constructor
    /// uses HtmlCleanerWithSimpleSelectors.
    /// </summary>
    internal CleanHtmlWithSimpleSelectors(IHtmlCleanerWithSimpleSelectors p_HtmlCleanerWithSimpleSelectors)
    {
      Precondition.NotNull(p_HtmlCleanerWithSimpleSelectors, () => p_HtmlCleanerWithSimpleSelectors);
      m_HtmlCleanerWithSimpleSelectors = p_HtmlCleanerWithSimpleSelectors;
      Selectors = new List<string>();
    }

    public CleanHtmlWithSimpleSelectors() : this (new HtmlCleanerWithSimpleSelectors())
    {

    }

    public void AddSelector(XmlNode p_Node)
    {
#pragma warning disable AxlrProhibitedMembers2 // Forbidden members, type forbiden : System.Xml.XmlNode, member : InnerText, message = XmlNode.InnerText property is prone to Injection issues or cases where the evaluation of the string context parameter has different semantics depending on the locale (see OWASP related information: http://www.owasp.org/index.php/Guide_to_Authentication and http://www.owasp.org/index.php/Guide_to_SQL_Injection).
      // Stores the node's whole text as a single selector, so each node becomes exactly one entry.
      this.Selectors.Add(p_Node.InnerText);
    }

#pragma warning restore AxlrProhibitedMembers2

    public void Process(FetchPageContentHtmlPostProcessingArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);

      try
      {
        if (this.Selectors.Count > 0)
        {
          // HtmlContent is replaced only if the cleaner returns normally; an exception leaves it
          // as it was.
          p_Args.HtmlContent = m_HtmlCleanerWithSimpleSelectors.CleanHtmlContentWithSimpleSelectors(p_Args.HtmlContent, this.Selectors);
        }
      }
      catch (Exception ex)
      {
        // The message names the item ID and URI so the failing page can be found in the log.
        s_Logger.Error("An error occurred while cleaning HTML of item " + p_Args.Item.Id + " at " + p_Args.Uri, ex);
      }
    }
  }
}
