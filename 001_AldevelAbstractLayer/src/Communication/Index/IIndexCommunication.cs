namespace Aldevel.AbstractLayer.Communication.Index
{
    using Aldevel.AbstractLayer.RepositoryItem;
    using Aldevel.SearchProvider.Licensing.Logging;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Define an interface allowing to communicate with our indexing services.
    /// </summary>
    public interface IIndexCommunication : IDisposable
    {
        /// <summary>
        /// Indicates if push to a Aldevel Cloud V2 instance.
        /// </summary>
        bool IsCloud { get; }

        /// <summary>
        /// Begin a period where we'll cache as much resources as we can because the index 
        /// configuration won't change for a while.
        /// Call this function before pushing a large amount of documents and resumes some metadata fetching
        /// in cache to dramatically reduce the time to push a document
        /// </summary>
        void BeginCachedResourcesPeriod();

        /// <summary>
        /// Deletes documents with obsolete update dates from the index
        /// </summary>
        /// <param name="p_CleanupDate">Date of which the resources will dated. 
        /// The method will delete previous documents and security entities and update this date for the one still present in the index.</param>
        void CleanIndex(DateTime p_CleanupDate);

        /// <summary>
        /// Make sure that the index is not packed with extra data. Also removes the number of documents to delete from the Index Status object.
        /// </summary>
        void CleanUpUnusedResources();

        /// <summary>
        /// Clear the cache of security entities translations and metadata values so that we resume fetching them only line when we need them
        /// </summary>
        void ClearCachedPeriods();

        /// <summary>
        /// Reset the <see cref="IPermissionProvider"/>'s identitity existence cache
        /// </summary>
        void ClearIdentityExistenceCache();

        /// <summary>
        /// Commits the pushed documents and their metadata so they can be searchable. 
        /// Cannot be undone and cannot be combined with Rollback.
        /// </summary>
        void Commit();

        /// <summary>
        /// Stop caching resources
        /// </summary>
        void EndCachedResourcesPeriod();

        /// <summary>
        /// Gets the statistics of a source.
        /// </summary>
        /// <param name="p_SourceName">Indexation source name.</param>
        SourceStatistics GetSourceStatistics(string p_SourceName);

        /// <summary>
        /// Deletes all managed security entities with CES
        /// </summary>
        void DeleteAllSecurityEntities();

        /// <summary>
        /// Deletes a managed security entities with CES
        /// </summary>
        /// <param name="p_EntityName">Entity to delete</param>
        /// <param name="p_EntityType">Type of entity to delete</param>
        void DeleteSecurityEntity(string p_EntityName, string p_EntityType);

        /// <summary>
        /// Receives the same RebuildContext type that StartRebuild and StopRebuild take.
        /// CESCommunication throws here, so callers holding an IIndexCommunication cannot assume
        /// every implementation supports it.
        /// </summary>
        void EnsureDocumentLimitWasNotExceeded(RebuildContext p_Context);

        /// <summary>
        /// Get the number of fields from CES which are defined in Aldevel Search but not present in any sources
        /// </summary>
        int GetUnusedFieldsCount();

        /// <summary>
        /// Initializes the indexing service. Open connections with required services if they are not already opened
        /// </summary>
        void Initialize();

        /// <summary>
        /// Prepares the available collections and sources for later lookup.
        /// </summary>
        /// <param name="p_IndexName">The name of the index.</param>
        void InitializeCache(string p_IndexName);

        /// <summary>
        /// Marks all setups requirements as invalid.
        /// </summary>
        void InvalidateSetupRequirements();

        /// <summary>
        /// Whether Aldevel has been paused for this organization.  This information is independent of any specific indexing source.
        /// </summary>
        bool IsOrganizationPaused();

        /// <summary>
        /// Indicates whether the platform configuration has Index Permissions enabled. Those need to be enable to send entity information
        /// to the Aldevel Cloud v2 platform.
        /// </summary>
        bool IsIndexPermissionsEnabled();

        /// <summary>
        /// Pushes items to the indexing service. This might insert, update or delete these items depending
        /// of the item status value.
        /// </summary>
        /// <param name="p_Document">The aldevel index items to be inserted, updated or deleted in the indexing service.</param>
        /// <exception cref="EntityNameTooBigException">This indicates there is an entity because its name exceeds the 512-character limit.</exception>
        void PushDocument(AldevelIndexableItem p_Document, string p_DatabaseName);

        /// <summary>
        /// Removes the <see cref="IPermissionsProvider"/>'s expansion cache and force a <see cref="SecurityExpansion"/>
        /// of all managed entities.
        /// </summary>
        void PushAllSecurityEntityExpansions();

        /// <summary>
        /// Forces a <see cref="SecurityExpansion"/> of all managed security entities
        /// </summary>
        void PushSecurityEntityExpansion(string p_EntityName, string p_EntityType);

        /// <summary>
        /// Enables all managed security entities 
        /// </summary>
        void ReactivateDisabledSecurityEntities();

        /// <summary>
        /// Signal that the push of documents is starting
        /// </summary>
        void StartRebuild(RebuildContext p_Context);

        /// <summary>
        /// Signal that the push is finished
        /// </summary>
        void StopRebuild(RebuildContext p_Context);

        /// <summary>
        /// Forces updating the user identity in the PermissionsProvider cache. Has to be called when the cache
        /// is cleared or when we don't know if the expandService or the metadataService will ask for it.
        /// </summary>
        /// <param name="p_Username">The name of the Sitecore user we want to update.</param>
        /// <param name="p_Password">The password of the Sitecore user we want to update.</param>
        void ForceUserIdentityUpdate(string p_Username, string p_Password);

        /// <summary>
        /// Updates the user identity in the PermissionsProvider cache. Has to be called when the cache
        /// is cleared or when we don't know if the expandService or the metadataService will ask for it.
        /// </summary>
        /// <param name="p_Username">The name of the Sitecore user we want to update.</param>
        /// <param name="p_Password">The password of the Sitecore user we want to update.</param>
        void UpdateUserIdentity(string p_Username, string p_Password);

        /// <summary>
        /// Forces a refresh of the securityCache
        /// </summary>
        void RefreshSecurityCache();

        /// <summary>
        /// Updates the cache of the security entity identified by a given name and type
        /// </summary>
        /// <param name="p_Name">Name of the security entity to update in the cache</param>
        /// <param name="p_Type">Type of the security entity to update in the cache</param>
        void UpdateSecurityCacheEntity(string p_Name, string p_Type, string p_SecurityProviderName);

        /// <summary>
        /// Returns the list of existing collections based on the configuration and a call to the administration service.
        /// </summary>
        /// <returns>List of collection names</returns>
        IEnumerable<string> GetCollectionNames();

        /// <summary>
        /// Counts for one source, keyed by the same source name that GetSourceStatistics takes. The
        /// int return caps each count at int.MaxValue (2,147,483,647).
        /// </summary>
        int GetNumberOfFields(string p_SourceName);

        int GetNumberOfDocuments(string p_SourceName);

        /// <summary>
        /// This is kept apart from GetNumberOfDocuments. CleanUpUnusedResources is documented to
        /// remove this count from the index status.
        /// </summary>
        int GetNumberOfDocumentsToDelete(string p_SourceName);

        /// <summary>
        /// Here a provider is identified by both name and type, while the health and source checks
        /// below take only the name.
        /// </summary>
        bool IsSecurityProviderPresent(string p_SecurityProviderName, string p_SecurityProviderType);

        bool IsSecurityProviderHealthy(string p_SecurityProviderName);

        /// <summary>
        /// Both checks pair a source name with a security provider name, the same name
        /// UpdateSecurityCacheEntity takes as p_SecurityProviderName.
        /// </summary>
        bool IsSourceOutdated(string p_SourceName, string p_SecurityProviderName);

        bool IsSourceUsingSecurityProvider(string p_SourceName, string p_SecurityProviderName);

        /// <summary>
        /// This is separate from object.GetHashCode, which the interface does not redefine.
        /// CESCommunication throws rather than returning a value.
        /// </summary>
        int GetCommunicationHashCode();
    }
}
