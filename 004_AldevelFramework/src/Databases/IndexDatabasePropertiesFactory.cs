/*
 * Builds the index database properties for a search index's property store, sharing the common
 * database properties from the injected factory. When the settings disable writes to the property
 * store, the result is wrapped in ReadOnlyIndexDatabaseProperties. Otherwise the writable object
 * is returned directly. The public constructor wires in the default settings and factory, while
 * the internal one lets both be supplied.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Sitecore.ContentSearch.Maintenance;

namespace Aldevel.Framework.Databases
{
    public class IndexDatabasePropertiesFactory : IIndexDatabasePropertiesFactory
    {
        private readonly IAldevelSettings m_AldevelSettings;
        private readonly IDatabasePropertiesFactory m_DatabasePropertiesFactory;

        public IndexDatabasePropertiesFactory() : this(new AldevelSettings(new SettingsWrapper()), new DatabasePropertiesFactory())
        {
        }

        internal IndexDatabasePropertiesFactory(IAldevelSettings p_AldevelSettings, IDatabasePropertiesFactory p_DatabasePropertiesFactory)
        {
            Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);
            Precondition.NotNull(p_DatabasePropertiesFactory, () => p_DatabasePropertiesFactory);

            m_AldevelSettings = p_AldevelSettings;
            m_DatabasePropertiesFactory = p_DatabasePropertiesFactory;
        }

        #region IIndexDatabasePropertiesFactory Members        

        public IIndexDatabaseProperties CreateIndexDatabaseProperties(IIndexPropertyStore p_PropertyStore)
        {
            // The IndexDatabaseProperties constructor's precondition rejects a null store here,
            // before the settings are read.
            IIndexDatabaseProperties indexDatabaseProperties = new IndexDatabaseProperties(p_PropertyStore, m_DatabasePropertiesFactory.GetCommonDatabaseProperties());

            // If writing to the property store is disabled, a read-only implementation of the IIndexDatabaseProperties interface is returned.
            if (m_AldevelSettings.WriteToPropertyStoreDisabled)
            {
                return new ReadOnlyIndexDatabaseProperties(indexDatabaseProperties);
            }

            return indexDatabaseProperties;
        }

        #endregion
    }
}
