using System;
using System.IO;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Files
{
    /// <summary>
    /// A wrapper for <see cref="FileInfo" /> class.
    /// </summary>
    public class FileInfoWrapper : IFileInfo
    {
        private readonly FileInfo m_FileInfo;

        /// <summary>
        /// Gets the creation time.
        /// </summary>
        /// <value>
        /// The creation time.
        /// </value>
        public DateTime CreationTime
        {
            // Values come from FileInfo, which caches file state on first access, so they can lag
            // behind later changes on disk.
            get { return m_FileInfo.CreationTime; }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="FileInfoWrapper"/> exists.
        /// </summary>
        /// <value>
        ///   <c>true</c> if exists; otherwise, <c>false</c>.
        /// </value>
        public bool Exists
        {
            get { return m_FileInfo.Exists; }
        }

        /// <summary>
        /// Gets the full path name.
        /// </summary>
        /// <value>
        /// The full path name.
        /// </value>
        public string FullName
        {
            get { return m_FileInfo.FullName; }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            get { return m_FileInfo.Name; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileInfoWrapper" /> class.
        /// </summary>
        /// <param name="p_FileName">Name of the file.</param>
        public FileInfoWrapper(string p_FileName)
        {
            // An empty name is rejected before FileInfo sees it.
            Precondition.NotEmpty(p_FileName, () => p_FileName);
            m_FileInfo = new FileInfo(p_FileName);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileInfoWrapper" /> class.
        /// </summary>
        /// <param name="p_FileInfo">The file info to wrap.</param>
        public FileInfoWrapper(FileInfo p_FileInfo)
        {
            Precondition.NotNull(p_FileInfo, () => p_FileInfo);
            m_FileInfo = p_FileInfo;
        }

        /// <summary>
        /// Copies the specified p_ file to a new location.
        /// </summary>
        /// <param name="p_DestFileName">Name of the dest file.</param>
        /// <param name="p_Overwrite">if set to <c>true</c> [overwrite].</param>
        /// <returns>
        /// The wrapped file.
        /// </returns>
        public IFileInfo CopyTo(string p_DestFileName, bool p_Overwrite = false)
        {
            // With p_Overwrite false, an existing destination makes CopyTo throw instead of
            // replacing it.
            return new FileInfoWrapper(m_FileInfo.CopyTo(p_DestFileName, p_Overwrite));
        }

        /// <summary>
        /// Delete the file.
        /// </summary>
        public void Delete()
        {
            // Deleting a file that is not there does not throw.
            m_FileInfo.Delete();
        }

        /// <summary>
        /// Moves the specified file.
        /// </summary>
        /// <param name="p_DestFileName">Name of the dest file.</param>
        public void MoveTo(string p_DestFileName)
        {
            // This wrapper then points to the new location, because FileInfo.MoveTo updates its
            // own path.
            m_FileInfo.MoveTo(p_DestFileName);
        }

        /// <summary>
        /// Open a stream that can write to the file.
        /// </summary>
        /// <returns>
        /// The stream.
        /// </returns>
        public Stream OpenWrite()
        {
            // Append mode creates the file if needed and positions writes at the end, so existing
            // content is kept, not truncated.
            return m_FileInfo.Open(FileMode.Append, FileAccess.Write);
        }

        /// <summary>
        /// Write all text into the file.
        /// </summary>
        /// <param name="p_Text">The text.</param>
        public void WriteAllText(string p_Text)
        {
            // Null is rejected, but an empty string is allowed and leaves an empty file.
            Precondition.NotNull(p_Text, () => p_Text);
            // CreateText replaces any existing content, unlike OpenWrite, which appends.
            using (StreamWriter streamWriter = m_FileInfo.CreateText())
            {
                streamWriter.Write(p_Text);
            }
        }
    }
}
