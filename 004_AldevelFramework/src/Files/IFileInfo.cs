/*
 * File abstraction mirroring FileInfo members (creation time, existence, names, copy, move, delete
 * and OpenWrite), plus WriteAllText for writing a whole string.
 */
using System;
using System.IO;

namespace Aldevel.Framework.Files
{
    public interface IFileInfo
    {
        DateTime CreationTime { get; }
        bool Exists { get; }

        string FullName { get; }

        string Name { get; }
        IFileInfo CopyTo(string p_DestFileName, bool p_Overwrite);

        void Delete();

        void MoveTo(string p_DestFileName);

        Stream OpenWrite();

        void WriteAllText(string p_Text);
    }
}
