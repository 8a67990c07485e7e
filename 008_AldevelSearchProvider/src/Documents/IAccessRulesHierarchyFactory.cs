/*
 * Declares two ways to build an AccessRulesHierarchy: from an indexable wrapper or from an item.
 */
using Aldevel.AbstractLayer.Security;
using Aldevel.Framework.Items;

namespace Aldevel.SearchProvider.Documents
{
  public interface IAccessRulesHierarchyFactory
  {
    AccessRulesHierarchy CreateAccessRulesHierarchy(IIndexableWrapper p_SitecoreIndexableItem);
    AccessRulesHierarchy CreateAccessRulesHierarchy(IItem p_Item);
  }
}
