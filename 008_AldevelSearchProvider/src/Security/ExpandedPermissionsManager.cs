/*
 * Keeps the expanded security permissions of cloud search indexes in step with changes to security
 * entities. Each public operation first groups the cloud indexes returned by the index fetcher by
 * their security provider name. It then acts once per group through the communication object of
 * that group's first index. A group counts as rebuilt once any of its indexes has a stored last
 * permission rebuild date other than DateTime.MinValue. Until then, single entity updates and
 * deletes are dropped, and the rebuild entry points push all expansions instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.AbstractLayer.Communication.Index;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Jobs;
using Aldevel.Framework.Log;
using Aldevel.Framework.Synchronization;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.ContentSearch;

namespace Aldevel.SearchProvider.Security
{
    public class ExpandedPermissionsManager : IExpandedPermissionsManager
    {
        /// <summary>
        /// Logged with the caught exception when a rebuild fails; the group's rebuild dates are
        /// then reset, so the next rebuild check sees the group as not rebuilt.
        /// </summary>
        private const string REBUILD_FAILED_EXCEPTION_MESSAGE = "The permissions synchronization has failed.";
        private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;
        private readonly IJobManager m_JobManager;
        private readonly IIndexDatabasePropertiesFactory m_IndexDatabasePropertiesFactory;
        private readonly IAldevelSettings m_AldevelSettings;
        private readonly IActionDelayerFactory<SecurityEntity> m_ActionDelayerFactory;
        private readonly IJobOptionsFactory m_JobOptionsFactory;

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Builds the default collaborators; the internal constructor below receives them and
        /// rejects any null one.
        /// </summary>
        public ExpandedPermissionsManager()
            : this(
                new AldevelIndexFetcher(),
                JobManagerProvider.GetInstance(),
                new IndexDatabasePropertiesFactory(),
                new AldevelSettings(new SettingsWrapper()),
                new ActionDelayerFactory<SecurityEntity>(),
                JobOptionsFactoryProvider.GetInstance()) {}

        internal ExpandedPermissionsManager(
            IAldevelIndexFetcher p_AldevelIndexFetcher,
            IJobManager p_JobManager,
            IIndexDatabasePropertiesFactory p_IndexDatabasePropertiesFactory,
            IAldevelSettings p_AldevelSettings,
            IActionDelayerFactory<SecurityEntity> p_ActionDelayerFactory,
            IJobOptionsFactory p_JobOptionsFactory)
        {
            Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);
            Precondition.NotNull(p_JobManager, () => p_JobManager);
            Precondition.NotNull(p_IndexDatabasePropertiesFactory, () => p_IndexDatabasePropertiesFactory);
            Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);
            Precondition.NotNull(p_ActionDelayerFactory, () => p_ActionDelayerFactory);
            Precondition.NotNull(p_JobOptionsFactory, () => p_JobOptionsFactory);

            m_AldevelIndexFetcher = p_AldevelIndexFetcher;
            m_JobManager = p_JobManager;
            m_IndexDatabasePropertiesFactory = p_IndexDatabasePropertiesFactory;
            m_AldevelSettings = p_AldevelSettings;
            m_ActionDelayerFactory = p_ActionDelayerFactory;
            m_JobOptionsFactory = p_JobOptionsFactory;
        }

        public void ClearIdentityExistenceCache()
        {
            s_Logger.TraceEntering("ClearIdentityExistenceCache");

            // Runs once per security provider group through its first index, whether or not the
            // group has been rebuilt.
            GetCloudIndexGroups().ForEach(group => { group.ClearIdentityExistenceCache(); });

            s_Logger.TraceExiting("ClearIdentityExistenceCache");
        }

        public void DeleteAllEntities()
        {
            s_Logger.TraceEntering("DeleteAllEntities");

            // Unlike single entity deletes, this does not wait for the initial rebuild.
            GetCloudIndexGroups().ForEach(group => { group.DeleteAllEntities(); });

            s_Logger.TraceExiting("DeleteAllEntities");
        }

        public void DeleteEntity(string p_EntityName, string p_EntityType)
        {
            s_Logger.TraceEntering("DeleteEntity");
            // An empty name or type is rejected before any group is built.
            Precondition.NotEmpty(p_EntityName, () => p_EntityName);
            Precondition.NotEmpty(p_EntityType, () => p_EntityType);

            // Groups with no rebuild date on any index skip the delete, and nothing is queued for
            // later.
            IgnoreUntilInitialRebuildIsDone(indexCommunication => { indexCommunication.DeleteSecurityEntity(p_EntityName, p_EntityType); });

            s_Logger.TraceExiting("DeleteEntity");
        }

        public void EnsureInitialRebuild()
        {
            s_Logger.TraceEntering("EnsureInitialRebuild");

            // The empty action means rebuilt groups do nothing; only groups without a rebuild date
            // run RebuildIndexPermissions, synchronously on the calling thread.
            EnsureAllRebuildPermissions(index => { });

            s_Logger.TraceExiting("EnsureInitialRebuild");
        }

        public void EnsureInitialRebuildAsync()
        {
            s_Logger.TraceEntering("EnsureInitialRebuildAsync");

            // Starts one background job per group that is not rebuilt; each job calls
            // EnsureRebuildPermissionsForGroup, which checks the date again, so a group rebuilt
            // between this check and the job run only runs the empty action.
            GetCloudIndexGroups()
                .Where(group => group.RebuildIsNotDone())
                .Select(CreateJobOptionsForGroup)
                .ForEach(options => m_JobManager.Start(options));

            s_Logger.TraceExiting("EnsureInitialRebuildAsync");
        }

        public void ResetLastRebuildDate()
        {
            s_Logger.TraceEntering("ResetLastRebuildDate");

            // Writes DateTime.MinValue to every index of every group, so each group reads as not
            // rebuilt and later entity updates and deletes are dropped until a rebuild runs.
            GetCloudIndexGroups().ForEach(group => group.ResetRebuildValue());

            s_Logger.TraceExiting("ResetLastRebuildDate");
        }

        public void UpdateAllEntities()
        {
            s_Logger.TraceEntering("UpdateAllEntities");

            // Forces a full push for every group regardless of its rebuild date, stamping each
            // index with the current UTC time first.
            GetCloudIndexGroups().ForEach(group => group.RebuildIndexPermissions());

            s_Logger.TraceExiting("UpdateAllEntities");
        }

        public void UpdateEntity(string p_EntityName, string p_EntityType)
        {
            s_Logger.TraceEntering("UpdateEntity");
            Precondition.NotEmpty(p_EntityName, () => p_EntityName);
            Precondition.NotEmpty(p_EntityType, () => p_EntityType);

            // As with deletes, nothing is sent for groups that are not rebuilt; for rebuilt groups
            // the entity goes through the delayer rather than being pushed at once.
            IgnoreUntilInitialRebuildIsDone(indexCommunication =>
            {
                DelayEntityAction(new SecurityEntity {Name = p_EntityName, Type = p_EntityType},
                    entity => { indexCommunication.PushSecurityEntityExpansion(entity.Name, entity.Type); });
            });

            s_Logger.TraceExiting("UpdateEntity");
        }

        /// <summary>
        /// Gets an action delayer for this entity action from the factory, which may return one it
        /// already made, using the SecurityEntitySendTimeout setting, and gives it the entity; the
        /// comparison lambda returns true when the two entities differ by name or type, ignoring
        /// case.
        /// </summary>
        private void DelayEntityAction(SecurityEntity p_SecurityEntity, Action<SecurityEntity> p_EntityAction)
        {
            m_ActionDelayerFactory
                .CreateOrReuseActionDelayer(
                    p_EntityAction, (entity, toCompare) => !toCompare.IsEqualTo(entity), m_AldevelSettings.SecurityEntitySendTimeout)
                .Delay(p_SecurityEntity);
        }

        /// <summary>
        /// The options name this instance, the method EnsureRebuildPermissionsForGroup and the
        /// group as its only argument; renaming that private method needs this string changed too,
        /// since nothing else in this class calls it.
        /// </summary>
        private IJobOptions CreateJobOptionsForGroup(ProviderIndexBaseGroup p_Group)
        {
            return m_JobOptionsFactory.CreateJobOptions(
                "Rebuild expanded permissions",
                "security",
                "Aldevel for Sitecore",
                this,
                "EnsureRebuildPermissionsForGroup",
                new object[] { p_Group });
        }

        /// <summary>
        /// Non-cloud indexes are filtered out and indexes sharing a provider name share a group:
        /// three cloud indexes where two build the same name give two groups, holding two and one
        /// index. Grouping happens when the result is enumerated, and each enumeration builds new
        /// group objects, so nothing is cached between calls.
        /// </summary>
        private IEnumerable<ProviderIndexBaseGroup> GetCloudIndexGroups()
        {
            return
                m_AldevelIndexFetcher.GetAldevelSearchIndexes()
                    .Cast<IProviderIndex>()
                    .WhereIsCloud()
                    .GroupBy(
                        searchIndex => searchIndex.IndexNamesBuilder.BuildSecurityProviderName(),
                        (securityProviderName, indexes) => new ProviderIndexBaseGroup(indexes.ToList(), m_IndexDatabasePropertiesFactory));
        }

        /// <summary>
        /// Runs the action only for rebuilt groups; other groups get nothing.
        /// </summary>
        private void IgnoreUntilInitialRebuildIsDone(Action<IIndexCommunication> p_Action)
        {
            GetCloudIndexGroups().ForEach(group => group.IgnoreUntilRebuildIsDone(p_Action));
        }

        /// <summary>
        /// Groups not yet rebuilt are rebuilt instead of running the action; rebuilt groups run it.
        /// </summary>
        private void EnsureAllRebuildPermissions(Action<IIndexCommunication> p_Action)
        {
            GetCloudIndexGroups().ForEach(group => group.EnsureRebuildIsDone(p_Action));
        }

        /// <summary>
        /// Entry point for the background job built in CreateJobOptionsForGroup.
        /// </summary>
        private void EnsureRebuildPermissionsForGroup(ProviderIndexBaseGroup p_Group)
        {
            p_Group.EnsureRebuildIsDone(index => { });
        }

        /// <summary>
        /// Value handed to the action delayer; IsEqualTo compares name and type ignoring case.
        /// </summary>
        internal class SecurityEntity
        {
            public string Name { get; set; }

            public string Type { get; set; }

            public bool IsEqualTo(SecurityEntity p_Entity)
            {
                return
                    Name.EqualsIgnoreCase(p_Entity.Name) &&
                    Type.EqualsIgnoreCase(p_Entity.Type);
            }
        }

        /// <summary>
        /// Holds cloud indexes sharing a security provider name; entity operations go through the
        /// first index's communication, while rebuild dates are read and written on every index.
        /// </summary>
        private class ProviderIndexBaseGroup
        {
            private readonly IList<IProviderIndex> m_Indexes;
            private readonly Lazy<IIndexCommunication> m_MainIndexCommunication;
            private readonly IIndexDatabasePropertiesFactory m_IndexDatabasePropertiesFactory;

            public ProviderIndexBaseGroup(IList<IProviderIndex> p_Indexes, IIndexDatabasePropertiesFactory p_IndexDatabasePropertiesFactory)
            {
                Precondition.NotNull(p_IndexDatabasePropertiesFactory, () => p_IndexDatabasePropertiesFactory);

                m_Indexes = p_Indexes;
                // Lazy, so the first index's communication is fetched only when an operation needs
                // it; a list built by GroupBy always has at least one element, so First succeeds.
                m_MainIndexCommunication = new Lazy<IIndexCommunication>(() => m_Indexes.First().IndexCommunication);
                m_IndexDatabasePropertiesFactory = p_IndexDatabasePropertiesFactory;
            }

            public void ClearIdentityExistenceCache()
            {
                m_MainIndexCommunication.Value.ClearIdentityExistenceCache();
            }

            public void EnsureRebuildIsDone(Action<IIndexCommunication> p_Action)
            {
                // When not rebuilt, the action is not run at all; the full push takes its place.
                if (RebuildIsNotDone())
                {
                    RebuildIndexPermissions();
                }
                else
                {
                    p_Action(m_MainIndexCommunication.Value);
                }
            }

            public void IgnoreUntilRebuildIsDone(Action<IIndexCommunication> p_Action)
            {
                if (!RebuildIsNotDone())
                {
                    p_Action(m_MainIndexCommunication.Value);
                }
            }

            public void RebuildIndexPermissions()
            {
                try
                {
                    // Dates are stamped before the push, so while the push runs the group already
                    // reads as rebuilt.
                    m_Indexes.ForEach(SetRebuildValue);
                    m_MainIndexCommunication.Value.PushAllSecurityEntityExpansions();
                }
                catch (Exception e)
                {
                    s_Logger.Error(REBUILD_FAILED_EXCEPTION_MESSAGE, e);
                    // On any failure, including a failed date write, every index goes back to
                    // DateTime.MinValue so the group reads as not rebuilt; the exception is
                    // logged, not rethrown.
                    m_Indexes.ForEach(ResetRebuildValue);
                }
            }

            public void DeleteAllEntities()
            {
                m_MainIndexCommunication.Value.DeleteAllSecurityEntities();
            }

            public void ResetRebuildValue()
            {
                m_Indexes.ForEach(ResetRebuildValue);
            }

            public bool RebuildIsNotDone()
            {
                // True only when every index lacks a date; one stamped index makes the whole group
                // count as rebuilt.
                return m_Indexes.All(IndexHasNoRebuildValueSet);
            }

            private void ResetRebuildValue(IProviderIndex p_Index)
            {
                // DateTime.MinValue is the marker for no rebuild that IndexHasNoRebuildValueSet
                // checks for.
                GetIndexDatabaseProperties(p_Index).SetDateValue("lastPermissionRebuildDate", DateTime.MinValue);
            }

            private void SetRebuildValue(IProviderIndex p_Index)
            {
                GetIndexDatabaseProperties(p_Index).SetDateValue("lastPermissionRebuildDate", DateTime.UtcNow);
            }

            private bool IndexHasNoRebuildValueSet(IProviderIndex p_Index)
            {
                return GetIndexDatabaseProperties(p_Index).GetDateValue("lastPermissionRebuildDate") == DateTime.MinValue;
            }

            /// <summary>
            /// A new properties object is created over the index's property store on each call;
            /// nothing is cached here.
            /// </summary>
            private IIndexDatabaseProperties GetIndexDatabaseProperties(IProviderIndex p_Index)
            {
                return m_IndexDatabasePropertiesFactory.CreateIndexDatabaseProperties(p_Index.PropertyStore);
            }
        }
    }
}
