/*
 * Collects files with AddFile and compresses them into one named file. Being IDisposable, it is
 * meant to be disposed, and DeleteOriginalFilesOnDispose is a settable switch tied to that
 * disposal.
 */
using System;

namespace Aldevel.Framework.Files
{
    public interface IFileCompressor : IDisposable
    {
        int NumberOfFiles { get; }

        bool DeleteOriginalFilesOnDispose { get; set; }

        void AddFile(IFileInfo p_FileToCompress);
        IFileInfo CompressFiles(string p_FileName);
    }
}
