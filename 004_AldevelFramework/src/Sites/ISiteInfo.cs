/*
 * Describes a site definition: name, languages, start items, root path, active flag, scheme and
 * target host.
 */
namespace Aldevel.Framework.Sites
{
  public interface ISiteInfo
  {
    string ContentLanguage { get; }

    string ContentStartItem { get; }

    bool IsActive { get; }

    string Language { get; }

    string Name { get; }

    string RootPath { get; }

    string StartItem { get; }

    string Scheme { get; }

    string TargetHostName { get; }
  }
}
