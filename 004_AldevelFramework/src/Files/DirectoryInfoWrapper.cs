using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Files
{
    /// <summary>
    ///     Wrapper for <see cref="DirectoryInfo" />.
    /// </summary>
    public class DirectoryInfoWrapper : IDirectoryInfo
    {
        #region Constants

        /// <summary>
        /// Only the path is kept, so each GetFiles call builds a fresh DirectoryInfo and sees the
        /// folder's current contents.
        /// </summary>
        private readonly string m_Path;

        #endregion

        /// <summary>
        ///     Initializes a new instance of the <see cref="DirectoryInfoWrapper" /> class.
        /// </summary>
        /// <param name="p_DirectoryInfo">The directory info.</param>
        public DirectoryInfoWrapper(DirectoryInfo p_DirectoryInfo)
            : this(p_DirectoryInfo.FullName)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DirectoryInfoWrapper" /> class.
        /// </summary>
        /// <param name="p_Path">The path that should be a folder.</param>
        public DirectoryInfoWrapper(
            string
                p_Path)
        {
            // The path is not checked for existence here; a missing folder only fails when
            // GetFiles enumerates it.
            Precondition.NotEmpty(p_Path, () => p_Path);
            m_Path = p_Path;
        }

        #region IDirectoryInfo Members

        /// <summary>
        /// Gets all file info in the directory.
        /// </summary>
        /// <returns>
        /// Collection of <see cref="IFileInfo"/>.
        /// </returns>
        public IEnumerable<IFileInfo> GetFiles()
        {
            var directoryInfo = new DirectoryInfo(m_Path);
            // Lists only the top-level files, not subfolders; the wrapping is lazy, so each
            // enumeration creates new wrappers.
            return directoryInfo.GetFiles().Select(fileInfo => new FileInfoWrapper(fileInfo));
        }
        
        /// <summary>
        /// Gets all file info in the directory.
        /// </summary>
        /// <param name="p_SearchPattern">The search pattern</param>
        /// <returns>
        /// Collection of <see cref="IFileInfo"/>.
        /// </returns>
        public IEnumerable<IFileInfo> GetFiles(string p_SearchPattern)
        {
            var directoryInfo = new DirectoryInfo(m_Path);
            // The pattern follows DirectoryInfo.GetFiles rules, for example "*.xml" matches every
            // XML file directly in the folder.
            return directoryInfo.GetFiles(p_SearchPattern).Select(fileInfo => new FileInfoWrapper(fileInfo));
        }

        #endregion
    }
}
