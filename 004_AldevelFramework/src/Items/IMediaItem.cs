/*
 * Media item metadata (alt text, title, MIME type, extension, size, file path and whether it is
 * file based) plus its content stream and a name-value metadata dictionary.
 */
using System.Collections.Generic;
using System.IO;

namespace Aldevel.Framework.Items
{
  public interface IMediaItem
  {
    string Alt { get; }
    string Description { get; }
    string Extension { get; }
    bool FileBased { get; }
    string FilePath { get; }
    string MimeType { get; }
    long Size { get; }
    string Title { get; }

    Stream GetMediaStream();

    IDictionary<string, string> GetMetaData();
  }
}
