/*
 * Cleans HTML content using a list of simple selector strings and returns the cleaned string.
 */
using Aldevel.Framework;
using Aldevel.SearchProvider.Utils;
using System;
using System.Collections.Generic;

namespace Aldevel.SearchProvider.Utils
{
  public interface IHtmlCleanerWithSimpleSelectors
  {
    String CleanHtmlContentWithSimpleSelectors(String p_HtmlContent, List<String> p_SimpleSelectors);
  }
}
