/*
 * Runtime flags of an item instance, such as virtual, temporary, external or invalid, plus its
 * owner database and template database.
 */
using Aldevel.Framework.Databases;

namespace Aldevel.Framework.Items
{
  public interface IItemRuntimeSettings
  {
    bool BrowseOnly { get; }
    bool ForceModified { get; }
    bool Invalid { get; }
    bool IsExternal { get; }
    bool IsVirtual { get; }
    IDatabaseWrapper OwnerDatabase { get; }
    IDatabaseWrapper TemplateDatabase { get; }
    bool Temporary { get; }
  }
}
