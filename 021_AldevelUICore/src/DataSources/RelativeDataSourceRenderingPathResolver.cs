/*
 * Maps a datasource path onto the current item path by keeping only what follows the first
 * "$name/" segment, which is matched case-insensitively.
 */
using System;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Core.DataSources
{
  [Obsolete("Use \"Aldevel.Framework.UI.RelativeDataSourceRenderingPathResolver\" instead.")]
  public class RelativeDataSourceRenderingPathResolver : IRelativeDataSourceRenderingPathResolver
  {
    public const String NAME_TOKEN = "$name";

    /// <summary>
    /// Example: "/sitecore/content/Branch/$name/Data/Text" with "/sitecore/content/Home/Page" gives
    /// "/sitecore/content/Home/Page/Data/Text". A path without the token, or one ending in
    /// "$name/", yields an empty string.
    /// </summary>
    public String ResolveNewRelativeRenderingDatasource(String p_DataSourcePath, String p_CurrentItemPath)
    {
      Precondition.NotEmpty(p_DataSourcePath, () => p_DataSourcePath);
      Precondition.NotEmpty(p_CurrentItemPath, () => p_CurrentItemPath);

      int indexToReplace = GetIndexToReplace(p_DataSourcePath);

      if (!HasToken(p_DataSourcePath, indexToReplace))
      {
        return "";
      }

      return String.Format("{0}/{1}", p_CurrentItemPath, p_DataSourcePath.Substring(indexToReplace));
    }

    private Int32 GetIndexToReplace(String p_DataSourcePath)
    {
      int nameTokenIndex = p_DataSourcePath.IndexOf(NAME_TOKEN + "/", StringComparison.OrdinalIgnoreCase);
      if (nameTokenIndex >= 0)
      {
        // Steps past the token and its slash (5 + 1 characters), so the index points at the first
        // character after them.
        return nameTokenIndex + NAME_TOKEN.Length + 1;
      }

      return nameTokenIndex;
    }

    private bool HasToken(String p_DataSourcePath, int p_TokenIndex)
    {
      return p_TokenIndex >= 0 && p_TokenIndex < p_DataSourcePath.Length;
    }
  }
}
