namespace Aldevel.Framework.UI
{
  /// <summary>
  /// Works out a rendering datasource path against the current item path.
  /// </summary>
  public interface IRelativeDataSourceRenderingPathResolver
  {
    // Gets relative renderings will be converted to absolute path string; otherwise, relative path string.
    string ResolveNewRelativeRenderingDatasource(string p_DataSourcePath, string p_CurrentItemPath);
  }
}
