/*
 * Percent-encodes parentheses in the raw request URL before request processing continues. If the
 * URL contains "(" or ")", each occurrence is replaced by its hex escape and the request is
 * rewritten to the new URL. URLs without either character are left untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sitecore.ContentSearch.Utilities;
using Sitecore.Pipelines.PreprocessRequest;
using Sitecore.Web;

namespace Aldevel.UI.PipelineProcessors.PreprocessRequest
{
  /// <summary>
  /// Rewrite the query string if necessary.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class RewriteQueryStringProcessor : PreprocessRequestProcessor
  {
    #region Static Members

    private static readonly IEnumerable<string> s_CharactersToEncode = new[] {"(", ")"};

    #endregion

    public override void Process(PreprocessRequestArgs p_Args)
    {
      var requestUrl = p_Args.Context.Request.RawUrl;

      // The check avoids a rewrite on the common path where no parenthesis appears.
      if (s_CharactersToEncode.Any(requestUrl.Contains))
      {
        // Each character is replaced across the whole URL, "(" first and then ")".
        s_CharactersToEncode.ForEach(x => requestUrl = requestUrl.Replace(x, EncodeCharacters(x)));

        WebUtil.RewriteUrl(requestUrl);
      }
    }

    private static string EncodeCharacters(string p_Characters)
    {
      // Each character becomes "%" plus two uppercase hex digits of its code, so "(" gives "%28"
      // and ")" gives "%29".
      return string.Concat(p_Characters.Select(x => string.Format("%{0:X2}", (int) x)));
    }
  }
}
