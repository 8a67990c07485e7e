/*
 * Keeps a process-wide list of language strings without duplicates, guarded by one shared lock;
 * lookups use ordinal, case-sensitive string equality.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Caches
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public static class SupportedUiLanguagesCache
  {
    public static bool Contains(string p_Language)
    {
      lock (s_Lock)
      {
        return s_SupportedUiLanguagesCache.Contains(p_Language);
      }
    }

    public static void Add(string p_Language)
    {
      Precondition.NotEmpty(p_Language, () => p_Language);

      lock (s_Lock)
      {
        // The check and the insert run under the same lock, so two threads adding one language
        // cannot both insert it.
        if (!s_SupportedUiLanguagesCache.Contains(p_Language))
        {
          s_SupportedUiLanguagesCache.Add(p_Language);
        }
      }
    }

    private static object s_Lock = new object();
    private static List<string> s_SupportedUiLanguagesCache = new List<string>();
  }
}
