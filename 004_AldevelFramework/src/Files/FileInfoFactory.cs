using System.IO;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Files
{
    /// <summary>
    /// Create instance of <see cref="FileInfoWrapper"/>.
    /// </summary>
    public class FileInfoFactory : IFileInfoFactory
    {
        #region IFileInfoFactory Members

        /// <summary>
        /// Gets the file info.
        /// </summary>
        /// <param name="p_FileName">Name of the file.</param>
        /// <returns>A wrapper for <see cref="FileInfo"/>.</returns>
        public IFileInfo GetFileInfo(string p_FileName)
        {
            // Validating here makes an empty name fail at the factory rather than inside the
            // wrapper.
            Precondition.NotEmpty(p_FileName, () => p_FileName);

            // The file need not exist; Exists on the result reports whether it does.
            return new FileInfoWrapper(p_FileName);
        }

        #endregion
    }
}
