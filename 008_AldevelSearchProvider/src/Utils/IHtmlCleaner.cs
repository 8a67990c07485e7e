/*
 * Cleans HTML using start and end comment texts as delimiters, checks that such a pair is valid,
 * and sanitizes HTML by encoding the given tokens.
 */
using Aldevel.Framework;

namespace Aldevel.SearchProvider.Utils
{
  public interface IHtmlCleaner
  {
    string CleanHtmlContent(string p_HtmlContent, string p_StartCommentText, string p_EndCommentText);

    bool ValidateHtmlCleaningDelimiters(string p_StartCommentText, string p_EndCommentText);

    string SanitizeHtml(string p_HtmlContent, string[] p_TokensToEncode);
  }
}
