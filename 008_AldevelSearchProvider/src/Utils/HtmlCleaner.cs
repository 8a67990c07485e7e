using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;

namespace Aldevel.SearchProvider.Utils
{
  /// <summary>
  /// Represents a class that provides a method to clean HTML content.
  /// </summary>
  public class HtmlCleaner : IHtmlCleaner
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private const string DOCTYPE_ELEMENT_SELECTOR = @"<!doctype";

    /// <summary>
    /// Cleans the HTML content of all documents indexed
    /// based on the specified settings of the provider.
    /// </summary>
    /// <param name="p_HtmlContent">The current item's HTML content.</param>
    /// <param name="p_StartCommentText">The start comment's text.</param>
    /// <param name="p_EndCommentText">The end comment's text.</param>
    /// <returns>
    /// The HTML content of the current item without the parts that should be excluded.
    /// </returns>
    public string CleanHtmlContent(string p_HtmlContent, string p_StartCommentText, string p_EndCommentText)
    {
      Precondition.NotEmpty(p_HtmlContent, () => p_HtmlContent);
      Precondition.NotEmpty(p_StartCommentText, () => p_StartCommentText);
      Precondition.NotEmpty(p_EndCommentText, () => p_EndCommentText);

      string currentItemHtmlContent = p_HtmlContent;
      StringBuilder cleanedParts = new StringBuilder();

      string startCommentText = Regex.Escape(p_StartCommentText);
      string endCommentText = Regex.Escape(p_EndCommentText);

      // Whitespace is allowed inside the comment around the marker, so "<!--  start -->" and
      // "<!--start-->" both match; the marker is escaped so it is matched literally.
      Regex startCommentRegex = new Regex(@"<!--\s*" + startCommentText + @"\s*-->", RegexOptions.Singleline | RegexOptions.Compiled);
      Regex endCommentRegex = new Regex(@"<!--\s*" + endCommentText + @"\s*-->", RegexOptions.Singleline | RegexOptions.Compiled);

      Match startCommentMatch = startCommentRegex.Match(currentItemHtmlContent);
      Match endCommentMatch = endCommentRegex.Match(currentItemHtmlContent);

      int currentPosition = 0;

      // With only one kind of marker present, no section can be removed; the stray markers
      // themselves are stripped and the rest kept.
      if (!startCommentMatch.Success)
      {
        return Regex.Replace(currentItemHtmlContent, endCommentRegex.ToString(), String.Empty);
      }
      if (!endCommentMatch.Success)
      {
        return Regex.Replace(currentItemHtmlContent, startCommentRegex.ToString(), String.Empty);
      }

      while (StartCommentIsBeforeEndComment(startCommentMatch, endCommentMatch))
      {
        int startCommentIndex = startCommentMatch.Index;
        // When the html document is not valid html, the indexes of the end and start comments might be inverted.
        // The end comment can appear before the start comment's index. This is why we need to put maximal value of the tow to the currentValue.
        int endOfTheStartTag = FindEndTagOfTheStartTagAndUpdateTags(ref startCommentMatch, ref endCommentMatch);
        // Keeps the text before this start marker; everything from the marker up to the paired end
        // marker is dropped.
        cleanedParts.Append(currentItemHtmlContent.Substring(currentPosition, startCommentIndex - currentPosition));
        currentPosition = endOfTheStartTag;
        if (!endCommentMatch.NextMatch().Success)
        {
          // When no later end marker exists, the remainder after the current end marker is kept
          // whole, even if it holds further start markers.
          return cleanedParts.Append(currentItemHtmlContent.Substring(endOfTheStartTag, currentItemHtmlContent.Length - endOfTheStartTag)).ToString();
        }
        if (!startCommentMatch.Success)
        {
          endCommentMatch = GetLastEndTag(endCommentMatch);
          var contentAfterEndCommentMatch = currentItemHtmlContent.Substring(endCommentMatch.Index + endCommentMatch.Length);
          cleanedParts.Append(contentAfterEndCommentMatch);
          return Regex.Replace(cleanedParts.ToString(), endCommentRegex.ToString(), String.Empty);
        }
        endCommentMatch = endCommentMatch.NextMatch();
      }

      // When nothing was removed, no start marker ever preceded an end marker, so the markers are
      // taken as inverted and only they are removed.
      if (currentPosition > 0)
      {
        return cleanedParts.Append(currentItemHtmlContent.Substring(currentPosition)).ToString();
      }

      // strings are inverted, we need to remove tags
      s_Logger.Warn("The start tag: " + p_StartCommentText + " and end tag: " + p_EndCommentText + " are inverted.");
      currentItemHtmlContent = Regex.Replace(currentItemHtmlContent, endCommentRegex.ToString(), String.Empty);
      currentItemHtmlContent = Regex.Replace(currentItemHtmlContent, startCommentRegex.ToString(), String.Empty);
      return currentItemHtmlContent;
    }

    /// <summary>
    /// Determines whether the given delimiters are valid.
    /// </summary>
    /// <param name="p_StartCommentText">The start comment text.</param>
    /// <param name="p_EndCommentText">The end comment text.</param>
    /// <returns>
    /// True if start comment text and end comment text are valid, they contain only letters, digits and spaces and they are not the same.
    /// </returns>
    public bool ValidateHtmlCleaningDelimiters(string p_StartCommentText, string p_EndCommentText)
    {
      return IsValidCommentText(p_StartCommentText)
        && IsValidCommentText(p_EndCommentText)
        && p_StartCommentText != p_EndCommentText;
    }

    /// <summary>
    /// The List of tokens for which to encode the value.
    /// </summary>
    /// <param name="p_HtmlContent">The content of the HTML.</param>
    /// <param name="p_TokensToEncode">The array of tokens to encode.</param>
    /// <returns>The sanitized HTML.</returns>
    public string SanitizeHtml(string p_HtmlContent, string[] p_TokensToEncode)
    {
      Precondition.NotEmpty(p_HtmlContent, () => p_HtmlContent);
      Precondition.NotEmpty(p_TokensToEncode, () => p_TokensToEncode);

      // Decoding first means tokens already written as entities are encoded once here rather than
      // left as they were.
      var html = HttpUtility.HtmlDecode(p_HtmlContent);

      html = SanitizeDoctype(html);

      // Tokens are replaced in array order, so a later token can match text produced by encoding
      // an earlier one.
      html = p_TokensToEncode.Aggregate(html, (current, token) => current.Replace(token, HttpUtility.HtmlEncode(token)));

      return html;
    }

    private string SanitizeDoctype(string p_HtmlContent)
    {
      // Only the case of the doctype keyword changes; for example "<!DocType html>" becomes
      // "<!DOCTYPE html>".
      return Regex.Replace(p_HtmlContent, DOCTYPE_ELEMENT_SELECTOR, DOCTYPE_ELEMENT_SELECTOR.ToUpperInvariant(), RegexOptions.IgnoreCase);
    }

    /// <summary>
    /// Moves both matches forward past any start markers nested before the current end marker, so
    /// overlapping sections are removed as one span. Returns the position just past the end marker
    /// that closes it.
    /// </summary>
    private int FindEndTagOfTheStartTagAndUpdateTags(ref Match p_StartCommentMatch, ref Match p_EndCommentMatch)
    {
      int endOfTheStartTag = p_EndCommentMatch.Index + p_EndCommentMatch.Length;

      p_StartCommentMatch = p_StartCommentMatch.NextMatch();
      while (EndCommentIsAfterNextStartComment(p_StartCommentMatch, p_EndCommentMatch))
      {
        p_StartCommentMatch = p_StartCommentMatch.NextMatch();
        p_EndCommentMatch = p_EndCommentMatch.NextMatch();

        if (p_EndCommentMatch.Success)
        {
          endOfTheStartTag = p_EndCommentMatch.Index + p_EndCommentMatch.Length;
          break;
        }
      }

      return endOfTheStartTag;
    }

    private static Match GetLastEndTag(Match p_EndCommentMatch)
    {
      while (p_EndCommentMatch.NextMatch().Success)
      {
        p_EndCommentMatch = p_EndCommentMatch.NextMatch();
      }

      return p_EndCommentMatch;
    }

    /// <summary>
    /// Markers are limited to letters, digits and spaces; a whitespace-only marker is refused.
    /// </summary>
    private bool IsValidCommentText(string p_CommentText)
    {
      return !string.IsNullOrWhiteSpace(p_CommentText) && p_CommentText.All(IsValidCommentCharacter);
    }

    private bool IsValidCommentCharacter(char p_CommentCharacter)
    {
      return Char.IsLetterOrDigit(p_CommentCharacter) || p_CommentCharacter == ' ';
    }

    /// <summary>
    /// Skips end markers lying before the start marker. The Match values are copied, so the
    /// caller's end match does not advance.
    /// </summary>
    private bool StartCommentIsBeforeEndComment(Match p_StartCommentMatch, Match p_EndCommentMatch)
    {
      while (p_StartCommentMatch.Success && p_EndCommentMatch.Success && p_StartCommentMatch.Index > p_EndCommentMatch.Index)
      {
        p_EndCommentMatch = p_EndCommentMatch.NextMatch();
      }

      return p_StartCommentMatch.Success && p_EndCommentMatch.Success;
    }

    private bool EndCommentIsAfterNextStartComment(Match p_StartCommentMatch, Match p_EndCommentMatch)
    {
      // Index is compared before Success is checked; a failed Match reports index 0, so the
      // Success checks are what decide the result.
      return p_EndCommentMatch.Index > p_StartCommentMatch.Index && p_StartCommentMatch.Success && p_EndCommentMatch.Success;
    }
  }
}
