using System;
using System.Collections.Generic;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Components.Caches
{
  /// <summary>
  /// Static cache that will contain the list of supported UI languages.
  /// </summary>
  public static class SupportedUiLanguagesCache
  {
    private static readonly object s_Lock = new object();
    /// <summary>
    /// Kept as an ordered list without duplicates; lookups are linear in the number of languages.
    /// </summary>
    private static readonly List<string> s_SupportedUiLanguagesCache = new List<string>();

    /// <summary>
    /// Adds a language in the cache.
    /// </summary>
    /// <param name="p_Language">The supported UI language to add.</param>
    public static void Add(string p_Language)
    {
      // Comparison in Contains is case-sensitive, so "EN" and "en" are stored as two entries.
      Precondition.NotEmpty(p_Language, nameof(p_Language));

      lock (s_Lock)
      {
        if (!s_SupportedUiLanguagesCache.Contains(p_Language))
        {
          s_SupportedUiLanguagesCache.Add(p_Language);
        }
      }
    }

    /// <summary>
    /// Adds a list of languages in the cache.
    /// </summary>
    /// <param name="p_Languages">The list of supported UI language to add.</param>
    public static void Add(List<string> p_Languages)
    {
      Precondition.NotNull(p_Languages, nameof(p_Languages));

      // Each item goes through the single Add, so duplicates and empty entries are handled one by
      // one and an empty entry stops the rest.
      p_Languages.ForEach(Add);
    }

    /// <summary>
    /// Returns whether a UI language is supported.
    /// </summary>
    /// <param name="p_Language">The language to check.</param>
    /// <returns>True if the language is in the cache. False otherwise.</returns>
    public static Boolean Contains(String p_Language)
    {
      lock (s_Lock)
      {
        return s_SupportedUiLanguagesCache.Contains(p_Language);
      }
    }

    /// <summary>
    /// Gets all the supported UI languages in the cache.
    /// </summary>
    /// <returns>A reference of the supported UI languages contained in the cache. Any modification to this collection would affect the static cache.</returns>
    public static List<string> GetAll()
    {
      // Returns the live list itself, unlocked; callers that enumerate it can fail if another
      // thread adds or clears at the same time.
      return s_SupportedUiLanguagesCache;
    }

    /// <summary>
    /// Removes all the cached items.
    /// </summary>
    public static void Clear()
    {
      lock (s_Lock)
      {
        s_SupportedUiLanguagesCache.Clear();
      }
    }
  }
}
