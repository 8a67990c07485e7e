/*
 * Resolves an IItem from an item URI.
 */
using Aldevel.Framework.Items;

namespace Aldevel.Framework.Databases
{
    public interface IDatabaseFactory
    {
        IItem GetItem(IItemUri p_ItemUri);
    }
}
