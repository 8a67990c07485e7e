using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Sitecore.ContentSearch.Utilities;

namespace Aldevel.Framework.Files
{
    /// <summary>
    /// Class that can compress files.
    /// </summary>
    public abstract class AbstractFileCompressor : IFileCompressor
    {
        #region Methods

        /// <summary>
        /// Gets or sets a value indicating whether to delete original files on dispose.
        /// </summary>
        /// <value>
        /// <c>true</c> if to delete original files on dispose; otherwise, <c>false</c>.
        /// </value>
        public bool DeleteOriginalFilesOnDispose { get; set; }

        /// <summary>
        /// Gets or sets the files to compress.
        /// </summary>
        /// <value>
        /// The files to compress.
        /// </value>
        protected IList<IFileInfo> FilesToCompress { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractFileCompressor"/> class.
        /// </summary>
        protected AbstractFileCompressor()
        {
            // Starts empty, so NumberOfFiles is zero and Dispose deletes nothing until files are
            // added.
            FilesToCompress = new List<IFileInfo>();
            // Originals are kept by default; deletion on dispose must be requested explicitly.
            DeleteOriginalFilesOnDispose = false;
        }

        /// <summary>
        /// Gets the number of files.
        /// </summary>
        /// <value>
        /// The number of files.
        /// </value>
        public int NumberOfFiles
        {
            get
            {
                return FilesToCompress.Count;
            }
        }

        /// <summary>
        /// Adds the file.
        /// </summary>
        /// <param name="p_FileToCompress">The p_ file to compress.</param>
        public void AddFile(IFileInfo p_FileToCompress)
        {
            Precondition.NotNull(p_FileToCompress, () => p_FileToCompress);
            // Duplicates are not filtered, so adding the same file twice gives two archive entries
            // with the same name.
            FilesToCompress.Add(p_FileToCompress);
        }

        /// <summary>
        /// Compresses the files.
        /// </summary>
        /// <param name="p_FileName">Name of the p_ file.</param>
        /// <returns>Return the file created from the compression.</returns>
        public abstract IFileInfo CompressFiles(string p_FileName);

        /// <summary>
        /// Deletes the original files when requested.
        /// </summary>
        public void Dispose()
        {
            // Deletion runs even if CompressFiles was never called, so setting the flag without
            // compressing loses the originals.
            if (DeleteOriginalFilesOnDispose)
            {
                // A failing Delete stops the loop, leaving the remaining files in place.
                FilesToCompress.ForEach(fileInfo => fileInfo.Delete());
            }
        }

        #endregion
    }
}
