using System;
using System.Collections.Generic;

using Aldevel.SearchProvider.Licensing.Logging;
using Aldevel.Framework.Configuration.ForeignKeys;

namespace Aldevel.AbstractLayer.Communication.CES
{
  /// <summary>
  /// Represents the CES administration module
  /// </summary>
  public interface IAdminModule
  {
    /// <summary>
    /// Returns a hash that identifies the communication used by this module, so callers can check
    /// whether two modules share one.
    /// </summary>
    int GetCommunicationHashCode();

    /// <summary>
    /// Gets the statistics related to this instance of the CES source.
    /// </summary>
    /// <exception cref="Exception">An exception is thrown if the statistics cannot be fetched.</exception>
    SourceStatistics GetSourceStatistics();

    /// <summary>
    /// initialize fields cache in the AdminService module
    /// </summary>
    void InitializeFieldsCache(string p_IndexName);

    /// <summary>
    /// Initializes CES API components
    /// </summary>
    void InitializeCes();

    /// <summary>
    /// Initializes Aldevel Search API components
    /// </summary>
    void InitializeSearchApi();

    /// <summary>
    /// Ensures the authentication caches are rebuilt on the next OnlineUpdate command.
    /// </summary>
    void InvalidateSetupRequirements();

    /// <summary>
    /// Sets up the requirements.
    /// </summary>
    /// <param name="p_ServerUrl">The server URL.</param>
    /// <param name="p_TargetSite">The target site.</param>
    /// <param name="p_ExpandUsers">The expand users.</param>
    /// <param name="p_ForeignKeysConfiguration">The foreign keys configuration.</param>
    /// <param name="p_RankingIgnoredFields">The ranking ignored fields.</param>
    void SetUpRequirements(string p_ServerUrl, string p_TargetSite, bool p_ExpandUsers, ForeignKeysConfiguration p_ForeignKeysConfiguration, IList<string> p_RankingIgnoredFields);

    /// <summary>
    /// Reset the security client configuration with the new report user information provided by Sitecore.
    /// </summary>
    void UpdateUserIdentity(string p_Username, string p_Password);

    /// <summary>
    /// Clears the content of the local security cache.
    /// </summary>
    void RefreshSecurityCache();

    /// <summary>
    /// Updates local security cache entities.
    /// </summary>
    void UpdateSecurityCacheEntity(string p_Name, string p_Type, string p_SecurityProviderName);

    /// <summary>
    /// Gets the names of the collections.
    /// </summary>
    IEnumerable<string> GetCollectionNames();

    /// <summary>
    /// Gets the number of fields in the specified field set.
    /// </summary>
    int GetNumberOfFields(string p_FieldSetName);

    /// <summary>
    /// Gets the number of documents in the specified source.
    /// </summary>
    int GetNumberOfDocuments(string p_SourceName);

    /// <summary>
    /// Gets the number of documents to delete in the specified source.
    /// </summary>
    int GetNumberOfDocumentsToDelete(string p_SourceName);

    /// <summary>
    /// Determines whether the specified security provider is present.
    /// </summary>
    [Obsolete("Use IsSecurityProviderPresent(p_SecurityProviderName, p_SecurityProviderType) instead.")]
    bool IsSecurityProviderPresent(string p_SecurityProviderName);

    /// <summary>
    /// Determines whether the specified security provider of the specified type is present.
    /// </summary>
    bool IsSecurityProviderPresent(string p_SecurityProviderName, string p_SecurityProviderType);

    /// <summary>
    /// Determines whether the specified security provider is healthy.
    /// </summary>
    bool IsSecurityProviderHealthy(string p_SecurityProviderName);

    /// <summary>
    /// Determines whether the specified source is outdated.
    /// </summary>
    bool IsSourceOutdated(string p_SourceName);
  }
}
