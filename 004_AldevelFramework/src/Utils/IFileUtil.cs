namespace Aldevel.Framework.Utils
{
  // Interface around Sitecore.FileUtil.
  public interface IFileUtil
  {
    /// <summary>
    /// Maps a virtual path to a physical one.
    /// </summary>
    string MapPath(string p_Path);
  }
}
