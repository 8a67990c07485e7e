/*
 * Maps paths to physical paths via Sitecore FileUtil behind IFileUtil, so callers can substitute
 * it.
 */
using Aldevel.Framework.CNL;
using Sitecore.IO;

namespace Aldevel.Framework.Utils
{
    public class FileUtilWrapper : IFileUtil
    {
        public string MapPath(string p_Path)
        {
            Precondition.NotNull(p_Path, () => p_Path);

            return FileUtil.MapPath(p_Path);
        }
    }
}
