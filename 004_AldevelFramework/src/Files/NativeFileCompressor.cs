using System;
using System.IO;
using System.IO.Compression;

namespace Aldevel.Framework.Files
{
    /// <summary>
    /// Class that can compress files using native .net 4.5 functionality.
    /// </summary>
    public class NativeFileCompressor : AbstractFileCompressor
    {
        #region IFileCompressor Members

        /// <summary>
        /// Compresses the files.
        /// </summary>
        /// <param name="p_FileName">Name of the p_ file.</param>
        /// <returns>
        /// Return the file created from the compression.
        /// </returns>
        public override IFileInfo CompressFiles(string p_FileName)
        {
            // FileMode.Create overwrites an existing archive of the same name instead of adding to
            // it.
            using (var zip = new FileStream(p_FileName, FileMode.Create))
            {
                // The archive has to be disposed before this stream closes, so the central
                // directory is written while the stream is still open.
                CreateZipArchive(zip);
            }

            // Returned after the stream is closed, so the wrapper sees the finished file.
            return new FileInfoWrapper(p_FileName);
        }

        /// <summary>
        /// Create a zip archive to containing all files 
        /// </summary>
        /// <param name="p_Stream">The stream to write the zip stream to</param>
        private void CreateZipArchive(Stream p_Stream)
        {
            // Update mode needs a readable, seekable stream, which the FileStream provides.
            using (var zip = new ZipArchive(p_Stream, ZipArchiveMode.Update))
            {
                foreach (IFileInfo fileInfo in FilesToCompress)
                {
                    // Entries use only the file name, so files with the same name from different
                    // folders end up as duplicate entries.
                    ZipArchiveEntry zipEntry = zip.CreateEntry(fileInfo.Name, CompressionLevel.Optimal);
                    FillEntryWithFileData(zipEntry, fileInfo.FullName);
                }
            }
        }

        /// <summary>
        /// Fill the zip file entry with all the relevant file data
        /// </summary>
        /// <param name="p_ZipArchiveEntry">The zip file entry to fill with data</param>
        /// <param name="p_FileName">The file name to read the data from</param>
        private void FillEntryWithFileData(ZipArchiveEntry p_ZipArchiveEntry, string p_FileName)
        {
            // Each entry stream is closed before the next entry is created, as ZipArchive allows
            // only one open entry at a time.
            using (Stream entryStream = p_ZipArchiveEntry.Open())
            using (var fileStream = new FileStream(p_FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                fileStream.CopyTo(entryStream);
            }
        }

        #endregion
    }
}
