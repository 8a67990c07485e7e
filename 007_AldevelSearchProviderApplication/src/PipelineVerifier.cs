/*
 * Checks that the custom pipeline definitions under the Sitecore configuration's pipelines element
 * use exactly the expected casing, and reports the outcome as one verification test.
 * GetTestResults calls VerifyAldevelPipelineNames, which hands DoVerifyAldevelPipelineNames to the
 * base VerifyComponent wrapper. That method compares each expected name against the element's
 * children and collects one message per mismatch. With no mismatches it returns a success
 * response; otherwise the messages become an encoded HTML list inside a failure response.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.Licensing;
using Sitecore.Configuration;
using Sitecore.Data.Fields;
using Sitecore.Diagnostics;
using Sitecore.Web.UI.HtmlControls;

using HtmlTextWriter=System.Web.UI.HtmlTextWriter;
using HtmlTextWriterTag=System.Web.UI.HtmlTextWriterTag;

namespace Aldevel.SearchProvider.Applications
{
  public class PipelineVerifier : BaseVerifier
  {
    #region Fields

    /// <summary>
    /// Expected element names, compared case-sensitively. A name that is missing from the
    /// configuration is not reported; only a difference in casing counts as a mismatch.
    /// </summary>
    private readonly string[] s_PipelinesToValidate = new[]
                                                      {
                                                        "aldevelItemProcessingPipeline",
                                                        "aldevelPostItemProcessingPipeline",
                                                        "aldevelFieldConverterPipeline",
                                                        "aldevelFieldNameTranslatorPipeline",
                                                        "aldevelAutomaticBoostingPipeline",
                                                        "inheritsFromAldevelTemplate",
                                                        "aldevelAnalyticsPipeline"
                                                      };
    private const string PIPELINES_NODE_PATH = "/sitecore/pipelines";
    public const string PIPELINES = "Aldevel Pipeline Names Configuration";

    #endregion

    #region Methods

    /// <summary>
    /// Returns the single test name, which is the same constant GetTestResults passes as the
    /// response's component name.
    /// </summary>
    public override IEnumerable<string> GetTestNames()
    {
      return new[]
             {
               PIPELINES
             };
    }

    public override IEnumerable<VerificationResponse> GetTestResults()
    {
      return new[]
             {
               VerifyAldevelPipelineNames(PIPELINES)
             };
    }

    public VerificationResponse VerifyAldevelPipelineNames(string p_TestName)
    {
      Precondition.NotEmpty(p_TestName, () => p_TestName);

      return VerifyComponent(
        () => DoVerifyAldevelPipelineNames(p_TestName),
        p_TestName);
    }

    private VerificationResponse DoVerifyAldevelPipelineNames(string p_TestName)
    {
      // Only the direct children of this element are matched against the expected names.
      var pipelinesNode = Factory.GetConfiguration().SelectSingleNode(PIPELINES_NODE_PATH);
      var foundInvalidNames = new List<string>();
      foreach (var pipelineName in s_PipelinesToValidate)
      {
        string actual;
        // actual only carries a value when the check fails. For example, a configured
        // "AldevelAnalyticsPipeline" produces a message that names it next to the expected
        // "aldevelAnalyticsPipeline".
        if (!IsPipelineNameUsingCorrectCasing(pipelineName, pipelinesNode, out actual))
        {
          foundInvalidNames.Add(
            String.Format(
              @"The pipeline ""{0}/{1}"" was found but ""{0}/{2}"" was expected.",
              PIPELINES_NODE_PATH,
              actual,
              pipelineName));
        }
      }

      if (!foundInvalidNames.Any())
      {
        return new VerificationResponse(VerificationResponseStatus.Success, SUCCESS_MESSAGE, p_TestName);
      }

      return new VerificationResponse(
        VerificationResponseStatus.Failure,
        GetErrorsAsHtmlList(foundInvalidNames),
        p_TestName);
    }

    /// <summary>
    /// Looks for the first child whose name matches ignoring case. An exact match, or no match at
    /// all, returns true with an empty found name. A match that differs only in case returns false
    /// and outputs the configured name. Only the first case-insensitive match is examined, so a
    /// later exact duplicate does not change the result.
    /// </summary>
    private bool IsPipelineNameUsingCorrectCasing(string p_PipelineName, XmlNode p_PipelinesNode, out string p_FoundPipelineName)
    {
      var isValid = true;
      p_FoundPipelineName = "";
      foreach (XmlNode pipelineNode in p_PipelinesNode.ChildNodes)
      {
        if (pipelineNode.Name.Equals(p_PipelineName, StringComparison.OrdinalIgnoreCase))
        {
          if (pipelineNode.Name.Equals(p_PipelineName))
          {
            break;
          }

          p_FoundPipelineName = pipelineNode.Name;
          isValid = false;
          break;
        }
      }

      return isValid;
    }

    /// <summary>
    /// Builds a ul with one li per error. WriteEncodedText HTML-encodes each message, so the quotes
    /// in it render as text. An empty sequence yields an empty list element.
    /// </summary>
    private string GetErrorsAsHtmlList(IEnumerable<string> p_Errors)
    {
      string html;
      using (var stringWriter = new StringWriter())
      {
        var htmlTextWriter = new HtmlTextWriter(stringWriter);
        htmlTextWriter.RenderBeginTag(HtmlTextWriterTag.Ul);
        foreach (var error in p_Errors)
        {
          htmlTextWriter.RenderBeginTag(HtmlTextWriterTag.Li);
          htmlTextWriter.WriteEncodedText(error);
          htmlTextWriter.RenderEndTag();
        }

        htmlTextWriter.RenderEndTag();

        // Read after the closing tag has been written, so the list is complete.
        html = stringWriter.ToString();
      }

      return html;
    }

    #endregion
  }
}
