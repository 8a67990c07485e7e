namespace Aldevel.AbstractLayer.FieldManagement
{
    using Aldevel.Framework.Configuration.ForeignKeys;
    using Aldevel.Framework.Databases;

    /// <summary>
    /// Define an object specific to the administration organizationId environment that reproduce the behavior of the fields handler utility interface. Its purpose is to
    /// provide the same features, but with its own cached IIndexDatabaseProperties. It must implements, at least, the functions provided by the IFieldHandlerUtility interface
    /// </summary>
    public interface IAdminModuleFieldsHandler
    {
        /// <summary>
        /// Gets the database properties for the current index.
        /// </summary>
        IIndexDatabaseProperties IndexDatabaseProperties { get; }
        
        /// <summary>
        /// Initializes the fields cache for the current organizationId environment
        /// </summary>
        /// <param name="p_IndexName">Name of the index to build the cache with</param>
        void InitializeFieldsCache(string p_IndexName);

        /// <summary>
        /// Update the field set name and the fields in the configuration
        /// </summary>
        /// <param name="p_FieldSetName">Field set name to update.</param>
        /// <param name="p_IndexName">Index name in case the field set belongs to an exernal index (if empty, the current index will be considered).</param>
        /// <param name="p_ForeignKeysConfiguration">Configuration of foreign keys</param>
        void UpdateFieldSetAndFields(string p_FieldSetName, string p_IndexName, ForeignKeysConfiguration p_ForeignKeysConfiguration);
    }
}
