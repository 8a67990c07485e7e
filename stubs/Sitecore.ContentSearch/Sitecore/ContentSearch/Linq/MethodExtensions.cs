// Stand-in for the host's Sitecore.ContentSearch.Linq.MethodExtensions: string tests a query turns into index comparisons; run in memory they test the strings themselves.
using System;
using System.Text.RegularExpressions;

namespace Sitecore.ContentSearch.Linq
{
  public static class MethodExtensions
  {
    /// <summary>Fuzzy match: true when the edit distance between the two strings, ignoring case, is at most half the longer one.</summary>
    public static bool Like(this string value, string term)
    {
      if (value == null || term == null)
      {
        return false;
      }

      string a = value.ToLowerInvariant(), b = term.ToLowerInvariant();
      var distances = new int[b.Length + 1];
      for (int j = 0; j <= b.Length; j++)
      {
        distances[j] = j;
      }

      for (int i = 1; i <= a.Length; i++)
      {
        int previous = distances[0];
        distances[0] = i;
        for (int j = 1; j <= b.Length; j++)
        {
          int current = distances[j];
          distances[j] = Math.Min(Math.Min(distances[j] + 1, distances[j - 1] + 1), previous + (a[i - 1] == b[j - 1] ? 0 : 1));
          previous = current;
        }
      }

      return distances[b.Length] * 2 <= Math.Max(a.Length, b.Length);
    }

    public static bool Matches(this string value, string pattern)
    {
      return value != null && Regex.IsMatch(value, pattern);
    }
  }
}
