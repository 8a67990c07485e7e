/*
 * Creates IIndexDatabaseProperties for a given Sitecore IIndexPropertyStore.
 */
using Sitecore.ContentSearch.Maintenance;

namespace Aldevel.Framework.Databases
{
    public interface IIndexDatabasePropertiesFactory
    {
        IIndexDatabaseProperties CreateIndexDatabaseProperties(IIndexPropertyStore p_PropertyStore);
    }
}
