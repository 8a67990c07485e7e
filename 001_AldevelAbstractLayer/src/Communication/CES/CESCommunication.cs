/*
 * Stands in for the CES communication channel but performs no indexing work at all. Both
 * constructors end in the internal one, which throws DeprecatedOnPremisesException tagged with
 * this type, so ordinary construction never yields an instance. Every interface method throws the
 * same exception, and IsCloud is the one member that returns a value, the constant false. The
 * class shares no state and needs no call order, because nothing is ever stored.
 */
namespace Aldevel.AbstractLayer.Communication.CES
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Aldevel.AbstractLayer.Communication.Index;
    using Aldevel.AbstractLayer.RepositoryItem;
    using Aldevel.Framework;
    using Aldevel.Framework.Configuration;
    using Aldevel.Framework.ContentSearch;
    using Aldevel.Framework.Exceptions;
    using Aldevel.Framework.Log;
    using Aldevel.Framework.Synchronization;
    using Aldevel.SearchProvider.Licensing.Logging;

    /// <summary>
    /// Each member of ICESCommunication and its base IIndexCommunication is implemented here, so
    /// the class satisfies the contract while refusing every operation.
    /// </summary>
    public class CESCommunication : ICESCommunication
    {
        /// <summary>
        /// The one member with a real answer: a fixed false that reads no configuration. Reaching
        /// it needs an instance, which the constructors never produce.
        /// </summary>
        public bool IsCloud
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// None of the four arguments is checked, read or stored, so null is as good as a real
        /// value. The : this() chain runs the throwing constructor before this empty body.
        /// </summary>
        public CESCommunication(AldevelIndexConfiguration p_Configuration, IPollerFactory p_PollerFactory, IAldevelSettings p_AldevelSettings, IIndexCustodian p_IndexCustodian)
            : this()
        {
        }

        /// <summary>
        /// Throws before any field is set. Because the public constructor chains here, each
        /// construction attempt ends in this exception.
        /// </summary>
        internal CESCommunication()
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        /// <summary>
        /// The cached-period pair, Begin and End, both throw, so no caching period can be opened or
        /// closed.
        /// </summary>
        public void BeginCachedResourcesPeriod()
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        /// <summary>
        /// The cleanup date is ignored; no index documents are deleted or re-dated.
        /// </summary>
        public void CleanIndex(DateTime p_CleanupDate)
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public void CleanUpUnusedResources()
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public void ClearCachedPeriods()
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public void ClearIdentityExistenceCache()
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        /// <summary>
        /// Commit throws like every other operation, so nothing pushed here ever becomes
        /// searchable.
        /// </summary>
        public void Commit()
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public void DeleteAllSecurityEntities()
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public void DeleteSecurityEntity(string p_EntityName, string p_EntityType)
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        /// <summary>
        /// Dispose throws too, so disposing an instance would raise this exception instead of
        /// releasing anything.
        /// </summary>
        public void Dispose()
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public void EndCachedResourcesPeriod()
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        /// <summary>
        /// The rebuild context is never inspected; the limit check throws whatever the document
        /// count.
        /// </summary>
        public void EnsureDocumentLimitWasNotExceeded(RebuildContext p_Context)
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        /// <summary>
        /// Value-returning members throw rather than return a default, so callers never receive a
        /// SourceStatistics, count or null that could be taken for real data.
        /// </summary>
        public SourceStatistics GetSourceStatistics(string p_SourceName)
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public int GetUnusedFieldsCount()
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public void Initialize()
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public void InitializeCache(string p_IndexName)
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public void InitializeAdminModule()
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public void InitializeCes()
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public void InitializeSearchApi()
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        /// <summary>
        /// The item and database name are ignored, and no push, update or delete is attempted.
        /// </summary>
        public void PushDocument(AldevelIndexableItem p_Item, string p_DatabaseName)
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        /// <summary>
        /// StartRebuild and StopRebuild both throw, so a rebuild can be neither started nor stopped
        /// through this class.
        /// </summary>
        public void StartRebuild(RebuildContext p_Context)
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public void StopRebuild(RebuildContext p_Context)
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        /// <summary>
        /// Username and password are neither read nor kept; ForceUserIdentityUpdate and
        /// UpdateUserIdentity both throw.
        /// </summary>
        public void ForceUserIdentityUpdate(string p_Username, string p_Password)
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public void UpdateUserIdentity(string p_Username, string p_Password)
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public void RefreshSecurityCache()
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public void UpdateSecurityCacheEntity(string p_Name, string p_Type, string p_SecurityProviderName)
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        /// <summary>
        /// Throws instead of returning an empty sequence, so enumerating callers fail at the call
        /// itself, not during iteration.
        /// </summary>
        public IEnumerable<string> GetCollectionNames()
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public int GetNumberOfFields(string p_SourceName)
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public int GetNumberOfDocuments(string p_SourceName)
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public int GetNumberOfDocumentsToDelete(string p_SourceName)
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public void InvalidateSetupRequirements()
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        /// <summary>
        /// Boolean checks throw instead of answering false, so a caller cannot read "not paused" or
        /// "not enabled" from this class.
        /// </summary>
        public bool IsOrganizationPaused()
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public bool IsIndexPermissionsEnabled()
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public bool IsSecurityProviderPresent(string p_SecurityProviderName, string p_SecurityProviderType)
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public bool IsSecurityProviderHealthy(string p_SecurityProviderName)
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public bool IsSourceOutdated(string p_SourceName, string p_SecurityProviderName)
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public bool IsSourceUsingSecurityProvider(string p_SourceName, string p_SecurityProviderName)
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        /// <summary>
        /// Throws as well; this method is separate from object.GetHashCode, which the class does
        /// not override.
        /// </summary>
        public int GetCommunicationHashCode()
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public void PushAllSecurityEntityExpansions()
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public void PushSecurityEntityExpansion(string p_EntityName, string p_EntityType)
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        public void ReactivateDisabledSecurityEntities()
        {
            throw new DeprecatedOnPremisesException(typeof(CESCommunication));
        }

        /// <summary>
        /// Set once when the type is initialized; GetCurrentMethod runs inside this class's static
        /// initializer, so DeclaringType resolves to CESCommunication.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
