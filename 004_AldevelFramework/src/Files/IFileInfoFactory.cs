/*
 * Creates an IFileInfo for a file name.
 */
namespace Aldevel.Framework.Files
{
    public interface IFileInfoFactory
    {
        IFileInfo GetFileInfo(string p_FileName);
    }
}
