/*
 * Obsolete contract exposing the external content collections and external content sources as
 * string sequences.
 */
using System;
using System.Collections.Generic;

namespace Aldevel.UI.Mvc.Models
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IExternalContentModel
  {
    IEnumerable<string> ExternalContentCollections { get; }
    IEnumerable<string> ExternalContentSources { get; }
  }
}
