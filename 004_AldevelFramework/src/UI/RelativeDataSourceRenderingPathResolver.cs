/*
 * Rewrites a rendering datasource path containing a "$name/" token into a path under the current
 * item, keeping only the text after the token; paths without a usable token yield an empty string.
 */
using System;

using Aldevel.Framework.CNL;

namespace Aldevel.Framework.UI
{
  public class RelativeDataSourceRenderingPathResolver : IRelativeDataSourceRenderingPathResolver
  {
    public const string NAME_TOKEN = "$name";

    public string ResolveNewRelativeRenderingDatasource(string p_DataSourcePath, string p_CurrentItemPath)
    {
      Precondition.NotEmpty(p_DataSourcePath, () => p_DataSourcePath);
      Precondition.NotEmpty(p_CurrentItemPath, () => p_CurrentItemPath);

      // Example: "$name/Content/Hero" with current path "/sitecore/content/Home" finds the token
      // at 0, keeps index 6 onward and returns "/sitecore/content/Home/Content/Hero"; "a/$name/"
      // returns "" because the index then equals the length.
      int indexToReplace = GetIndexToReplace(p_DataSourcePath);

      if (!HasToken(p_DataSourcePath, indexToReplace))
      {
        return "";
      }

      return string.Format("{0}/{1}", p_CurrentItemPath, p_DataSourcePath.Substring(indexToReplace));
    }

    private int GetIndexToReplace(string p_DataSourcePath)
    {
      int indexOfNameToken = p_DataSourcePath.IndexOf("$name/", StringComparison.OrdinalIgnoreCase);

      if (indexOfNameToken >= 0)
      {
        return indexOfNameToken + NAME_TOKEN.Length + 1;
      }

      return indexOfNameToken;
    }

    private bool HasToken(string p_DataSourcePath, int p_TokenIndex)
    {
      return p_TokenIndex >= 0 && p_TokenIndex < p_DataSourcePath.Length;
    }
  }
}
