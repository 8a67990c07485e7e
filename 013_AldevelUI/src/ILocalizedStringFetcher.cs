/*
 * Declares one get-only indexer that returns a string for a string key.
 */
using System;

namespace Aldevel.UI
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface ILocalizedStringFetcher
  {
    string this[string p_Key] { get; }
  }
}
