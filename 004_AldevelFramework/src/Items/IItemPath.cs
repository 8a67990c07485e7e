/*
 * Path forms of an item (full, content, media, parent and long ID) and flags telling which tree or
 * form the path belongs to.
 */
namespace Aldevel.Framework.Items
{
  public interface IItemPath
  {
    string ContentPath { get; }
    string FullPath { get; }
    bool IsContentItem { get; }
    bool IsFullyQualified { get; }
    bool IsMasterPart { get; }
    bool IsMediaItem { get; }
    string LongID { get; }
    string MediaPath { get; }
    string ParentPath { get; }
    string Path { get; }
  }
}
