/*
 * Keeps a cloud platform security provider in step with Sitecore roles and users. It turns each
 * account into an expanded security entity that carries its identity, the groups it belongs to and
 * its user mappings, and queues every entity set as a separate handler on a managed thread pool. A
 * full rebuild sends the well-known groups, then all roles in batches, then all users in batches.
 * It then waits for the pool, checks every recorded thread context for errors, and only then asks
 * the provider to delete the entities that were not re-sent. Shared state spans these steps: a set
 * of well-known names already pushed, per-domain well-known caches and the list of thread
 * contexts. The sending, deleting and reactivating operations each return or skip early when
 * IsIndexPermissionsEnabled is false.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Aldevel.CloudPlatformClient.Exceptions;
using Aldevel.CloudPlatformClient.ThreadPool;
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders;
using Aldevel.CloudPlatformClientBase.Exceptions;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Rebuild;
using Aldevel.Framework.Security;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Rest.Pipelines;
using Aldevel.SearchProvider.Security;
using Sitecore.Security.Accounts;

namespace Aldevel.CloudPlatformClient.SecurityProviderManagement
{
    /// <summary>
    /// Expanded permissions handler implementation, that also take care of the actual pushing of the well-knowns and expanded permissions.
    /// </summary>
    public class ExpandedPermissionsHandler : IExpandedPermissionsHandler
    {
        #region Constants

        /// <summary>
        /// Key used in both domain well-known caches for accounts whose domain name is null or
        /// empty, because a ConcurrentDictionary does not accept a null key.
        /// </summary>
        private const string EMPTY_DOMAIN_KEY = "[EMPTY_DOMAIN]";

        #endregion Constants

        #region Fields

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private readonly string m_SecurityProviderName;

        private readonly AldevelIndexConfiguration m_Configuration;

        private readonly ICloudPlatformClient m_CloudClient;

        private readonly IIndexDatabaseProperties m_IndexDatabaseProperties;

        private readonly IAccountFactory m_AccountFactory;

        private readonly IDomainFactory m_DomainFactory;

        private readonly IRoleFactory m_RoleFactory;

        private readonly IRolesInRolesManager m_RolesInRolesManager;

        private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;

        private readonly IThreadHandlerFactory m_ThreadHandlerFactory;

        private readonly IThreadHandlerUtility m_ThreadHandlerUtility;

        private readonly IManagedThreadPool m_ManagedThreadPool;

        private readonly IAldevelSettings m_AldevelSettings;

        private readonly IBufferedBatchHandler<ExpandedSecurityEntity> m_EntitiesBatchHandler;

        private readonly ISecurityEntityUtilities m_SecurityEntityUtilities;

        private readonly IUserFactory m_UserFactory;

        private readonly IRebuildStatusReporter m_RebuildStatusReporter;

        /// <summary>
        /// Per-domain list of the well-known groups added to each non-administrator user's
        /// expansion. GetDomainWellKnowns fills it the first time a domain is seen.
        /// </summary>
        private readonly ConcurrentDictionary<string, IList<SecurityEntity>> m_DomainWellKnowns;

        /// <summary>
        /// Same keys as m_DomainWellKnowns, filled together with it, but each list also holds the
        /// global Sitecore administrators group for administrator accounts.
        /// </summary>
        private readonly ConcurrentDictionary<string, IList<SecurityEntity>> m_DomainWellKnownsForAdministrators;

        /// <summary>
        /// Names already pushed as well-knowns, used as a concurrent set; the byte value carries no
        /// meaning. PushAllSecurityEntityExpansions clears it, and PushWellKnown skips every name
        /// found here, so each well-known is sent at most once per rebuild.
        /// </summary>
        private readonly ConcurrentDictionary<string, byte> m_PushedWellKnownRoles;

        /// <summary>
        /// Contexts of every handler queued through ProcessThreadHandler. A full rebuild replaces
        /// the list and, after the pool finishes, checks the entries for InError.
        /// </summary>
        private List<ThreadHandlerContext> m_ThreadHandlerContexts;

        /// <summary>
        /// Created on first use by GetGlobalEveryoneRole and reused afterwards.
        /// </summary>
        private SecurityEntity m_GlobalEveryoneRole;

        /// <summary>
        /// Created on first use by GetGlobalSitecoreAdministratorsRole and reused afterwards.
        /// </summary>
        private SecurityEntity m_GlobalSitecoreAdministratorsRole;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets the name of the security provider.
        /// May be null if the default security provider attached to the current data source should be used.
        /// </summary>
        /// <value>
        /// The name of the security provider.
        /// </value>
        public string SecurityProviderName
        {
            get { return m_SecurityProviderName; }
        }

        /// <summary>
        /// Exposes the configuration flag that tells callers whether
        /// ReactivateDisabledSecurityEntities should run during a rebuild.
        /// </summary>
        public bool ShouldReactivateDisabledSecurityEntitiesOnRebuild
        {
            get { return m_Configuration.SecurityConfiguration.ReactivateDisabledSecurityEntitiesOnRebuild; }
        }
        #endregion Properties

        #region Constructors

        /// <summary>
        /// Wires default implementations of every collaborator into the internal constructor, which
        /// performs all validation and setup.
        /// </summary>
        public ExpandedPermissionsHandler(string p_SecurityProviderName, AldevelIndexConfiguration p_Configuration, IIndexDatabaseProperties p_IndexDatabaseProperties, ICloudPlatformClient p_CloudClient)
            : this(p_SecurityProviderName, p_Configuration, p_IndexDatabaseProperties, p_CloudClient, new AccountFactory(), new DomainFactory(), new RoleFactory(), new RolesInRolesManagerWrapper(), new PipelineRunnerHandler(new PipelineRunner()), new ThreadHandlerFactory(), new ThreadHandlerUtility(), new ManagedThreadPoolFactory(new ThreadContextFactory()), new AldevelSettings(new SettingsWrapper()), new BufferedBatchHandler<ExpandedSecurityEntity>(), new CachedSecurityEntityUtilities(), new UserFactory(), new RebuildStatusReporter())
        {
        }

        /// <summary>
        /// Rejects an empty provider name and any null collaborator, then builds the thread pool
        /// and configures the batch handler. The pool factory is used only here and is not kept.
        /// </summary>
        internal ExpandedPermissionsHandler(string p_SecurityProviderName, AldevelIndexConfiguration p_Configuration,
            IIndexDatabaseProperties p_IndexDatabaseProperties, ICloudPlatformClient p_CloudClient,
            IAccountFactory p_AccountFactory, IDomainFactory p_DomainFactory, IRoleFactory p_RoleFactory, IRolesInRolesManager p_RolesInRolesManager,
            IPipelineRunnerHandler p_PipelineRunnerHandler, IThreadHandlerFactory p_ThreadHandlerFactory,
            IThreadHandlerUtility p_ThreadHandlerUtility, IManagedThreadPoolFactory p_ManagedThreadPoolFactory,
            IAldevelSettings p_AldevelSettings, IBufferedBatchHandler<ExpandedSecurityEntity> p_EntitiesBatchHandler,
            ISecurityEntityUtilities p_SecurityEntityUtilities, IUserFactory p_UserFactory, IRebuildStatusReporter p_RebuildStatusReporter)
        {
            Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);
            Precondition.NotNull(p_Configuration, () => p_Configuration);
            Precondition.NotNull(p_IndexDatabaseProperties, () => p_IndexDatabaseProperties);
            Precondition.NotNull(p_CloudClient, () => p_CloudClient);
            Precondition.NotNull(p_AccountFactory, () => p_AccountFactory);
            Precondition.NotNull(p_DomainFactory, () => p_DomainFactory);
            Precondition.NotNull(p_RoleFactory, () => p_RoleFactory);
            Precondition.NotNull(p_RolesInRolesManager, () => p_RolesInRolesManager);
            Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);
            Precondition.NotNull(p_ThreadHandlerFactory, () => p_ThreadHandlerFactory);
            Precondition.NotNull(p_ThreadHandlerUtility, () => p_ThreadHandlerUtility);
            Precondition.NotNull(p_ManagedThreadPoolFactory, () => p_ManagedThreadPoolFactory);
            Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);
            Precondition.NotNull(p_EntitiesBatchHandler, () => p_EntitiesBatchHandler);
            Precondition.NotNull(p_SecurityEntityUtilities, () => p_SecurityEntityUtilities);
            Precondition.NotNull(p_UserFactory, () => p_UserFactory);
            Precondition.NotNull(p_RebuildStatusReporter, () => p_RebuildStatusReporter);

            m_SecurityProviderName = p_SecurityProviderName;
            m_Configuration = p_Configuration;
            m_IndexDatabaseProperties = p_IndexDatabaseProperties;
            m_CloudClient = p_CloudClient;
            m_AccountFactory = p_AccountFactory;
            m_DomainFactory = p_DomainFactory;
            m_RoleFactory = p_RoleFactory;
            m_RolesInRolesManager = p_RolesInRolesManager;
            m_PipelineRunnerHandler = p_PipelineRunnerHandler;
            m_ThreadHandlerFactory = p_ThreadHandlerFactory;
            m_ThreadHandlerUtility = p_ThreadHandlerUtility;
            // The pool's size comes from MaximumExpandingPermissionsConnections, which caps how
            // many entity sets are sent at the same time.
            m_ManagedThreadPool = p_ManagedThreadPoolFactory.CreateManagedThreadPool(m_Configuration.MaximumExpandingPermissionsConnections);
            m_AldevelSettings = p_AldevelSettings;
            m_EntitiesBatchHandler = p_EntitiesBatchHandler;
            m_SecurityEntityUtilities = p_SecurityEntityUtilities;
            // The batch size has to be set before any HandleElements call, because it decides how
            // many roles or users go into each pushed set.
            m_EntitiesBatchHandler.BatchSize = m_AldevelSettings.PermissionsExpansionUpdateBatchSize;
            m_UserFactory = p_UserFactory;
            m_RebuildStatusReporter = p_RebuildStatusReporter;

            m_ThreadHandlerContexts = new List<ThreadHandlerContext>();
            m_DomainWellKnowns = new ConcurrentDictionary<string, IList<SecurityEntity>>();
            m_DomainWellKnownsForAdministrators = new ConcurrentDictionary<string, IList<SecurityEntity>>();
            m_PushedWellKnownRoles = new ConcurrentDictionary<string, byte>();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Deletes all security entities that match certain parameters.
        /// </summary>
        public void DeleteAllSecurityEntities()
        {
            if (IsIndexPermissionsEnabled())
            {
                // The next tick is the cutoff, so every entity stored for this provider before
                // this call counts as old and is deleted.
                m_CloudClient.DeleteOldSecurityEntities(m_SecurityProviderName, DateTimeUtilities.GetNextTick());
            }
        }

        /// <summary>
        /// Deletes a security entity from its name and its type.
        /// </summary>
        /// <param name="p_EntityName">The entity name.</param>
        /// <param name="p_EntityType">The entity type.</param>
        public void DeleteSecurityEntity(string p_EntityName, string p_EntityType)
        {
            Precondition.NotEmpty(p_EntityName, () => p_EntityName);
            Precondition.NotEmpty(p_EntityType, () => p_EntityType);

            if (!IsIndexPermissionsEnabled())
            {
                return;
            }

            try
            {
                // The deletion is queued on the thread pool like any other set, so this catch only
                // sees errors raised while building or queueing it, not errors from the send
                // itself.
                PushSecurityEntitySet(CreateDeleteSecurityEntitySet(p_EntityName, p_EntityType));
            }
            catch (Exception e)
            {
                s_Logger.Error(string.Format("An error has occurred while trying to delete the {0} '{1}'.", p_EntityType, p_EntityName), e);
                throw;
            }
        }

        /// <summary>
        /// Determines whether permissions should be sent.
        /// </summary>
        /// <returns>
        /// True, if permission should be sent.
        /// False otherwise.
        /// </returns>
        public bool IsIndexPermissionsEnabled()
        {
            // The remote check runs on every call, even when IndexPermissions is false, because it
            // is evaluated before the configuration flag.
            var isSecurityProviderCreationAllowed = m_CloudClient.IsSecurityProviderCreationAllowed(m_Configuration.CloudPlatformConfiguration.OrganizationId);
            return m_Configuration.SecurityConfiguration.IndexPermissions && isSecurityProviderCreationAllowed;
        }

        /// <summary>
        /// Pushes the well-known identities and all the expanded permissions.
        /// </summary>
        public void PushAllSecurityEntityExpansions()
        {
            if (IsIndexPermissionsEnabled())
            {
                try
                {
                    LogInfo("Starting to send the permissions...");

                    // Clearing the set makes every well-known eligible to be sent again in this
                    // rebuild.
                    m_PushedWellKnownRoles.Clear();

                    // Captured before anything is pushed. Each later set gets a newer tick in
                    // PushSecurityEntitySet, so the cleanup call at the end removes only entities
                    // this run did not send again.
                    var lastMonitorTime = DateTimeUtilities.GetNextTick();
                    // A fresh list makes the error check below look only at handlers queued by
                    // this rebuild.
                    m_ThreadHandlerContexts = new List<ThreadHandlerContext>();

                    // The well-knowns are each domain's everyone group, the global everyone group,
                    // the literal "__Everyone" group and the Sitecore administrators group.
                    // PushWellKnown expands each one with its parent roles.
                    var wellKnowns = m_DomainFactory.GetDomains().Select(domain => SecurityEntity.CreateGroup(domain.EveryoneRoleName)).Append(GetGlobalEveryoneRole(), SecurityEntity.CreateGroup("__Everyone"), GetGlobalSitecoreAdministratorsRole());
                    LogInfo("Sending the domain well-known roles...");
                    PushWellKnown(wellKnowns.ToArray());
                    LogInfo("The domain well-known roles have been sent.");

                    LogInfo("Sending roles as well-known...");
                    // ListExpandedRoles is consumed lazily in batches. Each batch's names are
                    // recorded after it is queued, so the PushWellKnown calls made later while
                    // expanding users do not send those roles again.
                    m_EntitiesBatchHandler.HandleElements(ListExpandedRoles(), entities =>
                    {
                        var pushedEntityNames = entities.Select(member => member.Identity.Name).ToList();
                        PushSecurityEntitySet(new SecurityEntitySet(entities));
                        pushedEntityNames.ForEach(name => m_PushedWellKnownRoles[name] = 1);
                    });
                    LogInfo("Roles sent.");

                    LogInfo("Sending users...");
                    // Expanding each user can itself queue well-known pushes through
                    // ListRolesForUser, for roles that the role pass has not already recorded.
                    m_EntitiesBatchHandler.HandleElements(ListExpandedUsers(), entities =>
                    {
                        PushSecurityEntitySet(new SecurityEntitySet(entities));
                    });
                    LogInfo("Users sent.");

                    LogInfo("Waiting for threads to finish...");
                    // Polls at the configured interval until every queued handler has finished or
                    // the timeout runs out. A false result means some sends are still pending.
                    if (!m_ManagedThreadPool.WaitForAllThreadsToFinish(m_AldevelSettings.PermissionsExpansionThreadCompletionInterval, m_AldevelSettings.PermissionsExpansionThreadCompletionTimeout))
                    {
                        throw new AldevelCloudPlatformException("The permissions synchronization has not finished in the allotted time. The entities might still be available after some time.");
                    }

                    // Handlers run on pool threads and report failure through their context
                    // instead of throwing here. This check converts that failure into an exception
                    // before the old entities are deleted, so a failed run leaves the existing
                    // entities in place.
                    if (m_ThreadHandlerContexts.Any(context => context.InError))
                    {
                        throw new CannotSendPermissionsException("The permissions synchronization has not finished because an error occurred while sending roles and users.");
                    }

                    LogInfo("Requesting deletion of the old entities...");
                    // Only reached after all sends succeeded. It removes entities whose timestamp
                    // is older than lastMonitorTime.
                    m_CloudClient.DeleteOldSecurityEntities(m_SecurityProviderName, lastMonitorTime);
                    LogInfo("Request sent, the old entities will be deleted.");

                    LogInfo("All the permissions have been sent. They should be available soon, depending on the total number of entities sent.");
                }
                catch (Exception e)
                {
                    s_Logger.Error("An error has occurred while trying to synchronize permissions.", e);
                    throw;
                }
            }
            else
            {
                // The Skipped status tells the rebuild status reporter that this phase was not
                // run.
                LogInfo("No permissions were sent because SecurityConfiguration.IndexPermissions is set to false.", RebuildPhaseStatus.Skipped);
            }
        }

        /// <summary>
        /// Pushes the expansion for the specified security entity, which is created or modified.
        /// </summary>
        /// <param name="p_EntityName">The entity name.</param>
        /// <param name="p_EntityType">The entity type.</param>
        public void PushSecurityEntityExpansion(string p_EntityName, string p_EntityType)
        {
            Precondition.NotEmpty(p_EntityName, () => p_EntityName);
            Precondition.NotEmpty(p_EntityType, () => p_EntityType);

            if (IsIndexPermissionsEnabled())
            {
                try
                {
                    // Builds one expanded role or user and queues it. The send happens on the
                    // pool, so the catch covers only building and queueing errors.
                    PushSecurityEntitySet(CreateSecurityEntitySet(p_EntityName, p_EntityType));
                }
                catch (Exception e)
                {
                    s_Logger.Error(string.Format("An error has occurred while trying to add/update the {0} '{1}'.", p_EntityType, p_EntityName), e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Reactivates the disabled entities according to the provider, only if there is at least one entity in a disabled state.
        /// </summary>
        public void ReactivateDisabledSecurityEntities()
        {
            s_Logger.TraceEntering("ReactivateDisabledSecurityEntities");

            if (IsIndexPermissionsEnabled())
            {
                try
                {
                    // Asks the provider how many entities are disabled, so that reactivation is
                    // requested only when at least one exists.
                    var disabledCount = m_CloudClient.GetSecurityEntityCount(m_SecurityProviderName, SecurityEntityState.Disabled);

                    if (disabledCount > 0)
                    {
                        s_Logger.Info($"Reactivating disabled security entities for provider \"{m_SecurityProviderName}\"...");
                        m_CloudClient.ReactivateDisabledEntities(m_SecurityProviderName);

                        s_Logger.Info($"Disabled security entities updated in security cache for provider \"{m_SecurityProviderName}\".");
                    }
                }
                catch (Exception e)
                {
                    // Logged as a warning, but the exception is still rethrown to the caller.
                    s_Logger.Warn($"An error has occurred while trying to reactivate the disabled security entities for provider \"{m_SecurityProviderName}\".", e);
                    throw;
                }
            }

            s_Logger.TraceExiting("ReactivateDisabledSecurityEntities");
        }

        /// <summary>
        /// Lazy iterator, so the batch handler pulls and expands roles one at a time. A role whose
        /// domain is unknown to Sitecore is only warned about and is still expanded and yielded.
        /// </summary>
        private IEnumerable<ExpandedSecurityEntity> ListExpandedRoles()
        {
            foreach (var roleName in m_AccountFactory.GetAllRoles())
            {
                var domainName = m_DomainFactory.ExtractDomainName(roleName);
                if (!string.IsNullOrEmpty(domainName))
                {
                    var domainExists = m_DomainFactory.DomainExists(domainName);
                    if (!domainExists)
                    {
                        s_Logger.Warn("The role '{0}' is associated with a domain that does not exist in Sitecore.", roleName);
                    }
                }

                yield return CreateExpandedRole(roleName);
            }
        }

        /// <summary>
        /// Reads users in pages of 100, starting at page 0, until a page comes back empty. With 250
        /// users, pages 0, 1 and 2 return 100, 100 and 50, page 3 returns none, and the loop ends
        /// after that empty page. Unknown domains are only warned about.
        /// </summary>
        private IEnumerable<ExpandedSecurityEntity> ListExpandedUsers()
        {
            var finished = false;
            var page = 0;
            while (!finished)
            {
                var sitecoreMemberships = m_AccountFactory.GetAllUsers(page, 100);
                finished = !sitecoreMemberships.Any();
                page++;
                foreach (var sitecoreMembership in sitecoreMemberships)
                {
                    var domainName = m_DomainFactory.ExtractDomainName(sitecoreMembership.UserName);
                    if (!string.IsNullOrEmpty(domainName))
                    {
                        var domainExists = m_DomainFactory.DomainExists(domainName);
                        if (!domainExists)
                        {
                            s_Logger.Warn("The user '{0}' is associated with a domain that does not exist in Sitecore.", sitecoreMembership.UserName);
                        }
                    }

                    // Each membership name is resolved again as a User account so that its domain
                    // and administrator flag are available to CreateExpandedUser.
                    var account = m_AccountFactory.FromName(sitecoreMembership.UserName, AccountType.User);
                    yield return CreateExpandedUser(account);
                }
            }
        }

        /// <summary>
        /// Normalizes the domain to a cache key, fills both caches on the first miss and returns
        /// the list for the account kind. For example, an administrator with domain "" uses
        /// EMPTY_DOMAIN_KEY and gets the global everyone and administrators groups.
        /// p_PushEveryoneRole matters only on that first miss.
        /// </summary>
        private IList<SecurityEntity> GetDomainWellKnowns(string p_DomainName, bool p_IsAdministrator, bool p_PushEveryoneRole)
        {
            var domainNameOrDefault = !string.IsNullOrEmpty(p_DomainName) ? p_DomainName : EMPTY_DOMAIN_KEY;
            // Only m_DomainWellKnowns is checked, which holds because both caches are always
            // written together for a key.
            if (!m_DomainWellKnowns.ContainsKey(domainNameOrDefault))
            {
                if (domainNameOrDefault == EMPTY_DOMAIN_KEY)
                {
                    ListEmptyDomainWellKnowns();
                }
                else
                {
                    ListDomainWellKnowns(domainNameOrDefault, p_PushEveryoneRole);
                }
            }

            if (!p_IsAdministrator)
            {
                return m_DomainWellKnowns[domainNameOrDefault];
            }

            return m_DomainWellKnownsForAdministrators[domainNameOrDefault];
        }

        private void ListDomainWellKnowns(string p_DomainName, bool p_PushEveryoneRole)
        {
            var domainWellKnown = SecurityEntity.CreateGroup(m_DomainFactory.GetDomainEveryoneRoleName(p_DomainName));

            //we push the everyone role as well-known at the beggining of the rebuild. But to reduce references, we group it with the domain wellknowns and merely force push here.
            //We need to push it, because the local everyone role can be the same as the domain's one.
            if (p_PushEveryoneRole)
            {
                //send the roles right away
                PushWellKnown(domainWellKnown);
            }

            // A non-administrator in this domain gets the domain's everyone group plus the global
            // everyone group.
            m_DomainWellKnowns[p_DomainName] = new List<SecurityEntity> { domainWellKnown, GetGlobalEveryoneRole() };

            // Administrators get the same two groups plus the global Sitecore administrators
            // group.
            m_DomainWellKnownsForAdministrators[p_DomainName] = new List<SecurityEntity> { domainWellKnown, GetGlobalEveryoneRole(), GetGlobalSitecoreAdministratorsRole() };
        }

        /// <summary>
        /// Accounts without a domain have no domain everyone group, so their lists hold only the
        /// global groups.
        /// </summary>
        private void ListEmptyDomainWellKnowns()
        {
            // This here is required, otherwise query for searching will fail.
            m_DomainWellKnowns[EMPTY_DOMAIN_KEY] = new List<SecurityEntity> { GetGlobalEveryoneRole() };

            m_DomainWellKnownsForAdministrators[EMPTY_DOMAIN_KEY] = new List<SecurityEntity> { GetGlobalEveryoneRole(), GetGlobalSitecoreAdministratorsRole() };
        }

        /// <summary>
        /// Pushes the specified well-knowns.
        /// </summary>
        /// <param name="p_WellKnown">The well-known parameter.</param>
        private void PushWellKnown(params SecurityEntity[] p_WellKnown)
        {
            // Keeps only names not yet pushed in this rebuild and expands each one with the roles
            // it belongs to. ListRolesForRole can throw MissingEntityException through
            // EnsureRoleExists.
            var securityEntitySet = new SecurityEntitySet
            {
                Members = p_WellKnown.Where(entity => !m_PushedWellKnownRoles.ContainsKey(entity.Name))
                .Select(entity => new ExpandedSecurityEntity
                {
                    Identity = entity,
                    WellKnowns = ListRolesForRole(entity.Name)
                }).ToList()
            };
            // Nothing is queued when every given well-known was already sent. Names are recorded
            // after queueing, not after the send completes.
            if (securityEntitySet.Members.Any())
            {
                var memberName = securityEntitySet.Members.Select(member => member.Identity.Name).ToList();
                PushSecurityEntitySet(securityEntitySet);
                memberName.ForEach(name => m_PushedWellKnownRoles[name] = 1);
            }
        }

        /// <summary>
        /// The tick is read when the handler is created, which happens synchronously inside
        /// ProcessThreadHandler. During a full rebuild it is therefore always later than the
        /// rebuild's starting timestamp.
        /// </summary>
        private void PushSecurityEntitySet(SecurityEntitySet p_SecurityEntitySet)
        {
            ProcessThreadHandler((p_ManualResetEvent, p_ThreadHandlerContext) => m_ThreadHandlerFactory.CreateSetSecurityEntitySetThreadHandler(m_CloudClient, p_SecurityEntitySet, m_SecurityProviderName, DateTimeUtilities.GetNextTick(), p_ManualResetEvent, p_ThreadHandlerContext));
        }

        /// <summary>
        /// A role's well-knowns are the roles it is a member of, so the provider can resolve group
        /// membership.
        /// </summary>
        private ExpandedSecurityEntity CreateExpandedRole(string p_RoleName)
        {
            return new ExpandedSecurityEntity
            {
                Identity = SecurityEntity.CreateGroup(p_RoleName),
                WellKnowns = ListRolesForRole(p_RoleName)
            };
        }

        /// <summary>
        /// A user's well-knowns are its domain's cached groups followed by its own roles, and its
        /// mappings come from the user mappings pipeline. ListRolesForUser also pushes each of
        /// those roles as a well-known.
        /// </summary>
        private ExpandedSecurityEntity CreateExpandedUser(IAccount p_Account)
        {
            var wellKnowns = GetDomainWellKnowns(p_Account.DomainName, p_Account.IsAdministrator, false);
            var rolesForUser = ListRolesForUser(p_Account.Name);

            return new ExpandedSecurityEntity
            {
                Identity = SecurityEntity.CreateUser(p_Account.Name),
                Mappings = ExpandUserMappings(p_Account.Name).ToList(),
                WellKnowns = wellKnowns.Append(rolesForUser.ToArray()).ToList()
            };
        }

        /// <summary>
        /// A role counts as existing if Sitecore knows it or it is an analytics role. A missing
        /// role throws MissingEntityException unless PermissionsExpansionSkipInvalidIdentities is
        /// true; in that case it is logged as a warning and false is returned so callers filter it
        /// out.
        /// </summary>
        private bool EnsureRoleExists(string p_RoleName, string p_ChildName, AccountType p_ChildType)
        {
            var roleExists = m_SecurityEntityUtilities.RoleExists(p_RoleName) || m_SecurityEntityUtilities.IsSitecoreAnalyticsRole(p_RoleName);
            if (!roleExists)
            {
                var abortIfError = !m_AldevelSettings.PermissionsExpansionSkipInvalidIdentities;
                var message = $"Parent role '{p_RoleName}' for member '{p_ChildName}' of type '{p_ChildType}' does not exist in Sitecore. Ensure that the role exists in Sitecore. {(abortIfError ? "Aborting expansion." : "The expansion will continue, but some documents will have invalid effective permissions.")}";
                if (abortIfError)
                {
                    s_Logger.Error(message);
                    throw new MissingEntityException(message);
                }
                s_Logger.Warn(message);
            }

            return roleExists;
        }

        private IList<SecurityEntity> ListRolesForUser(string p_UserName)
        {
            var user = m_UserFactory.FromName(p_UserName, false);
            // Roles that EnsureRoleExists rejects are dropped. The surviving roles are then each
            // pushed as a well-known before the list is returned.
            var list = m_RolesInRolesManager.GetRolesForUser(user, false).Where(group => EnsureRoleExists(group.Name, p_UserName, AccountType.User)).Select(group => SecurityEntity.CreateGroup(group.Name)).ToList();

            // push the user roles as well-known
            list.ForEach(role => PushWellKnown(role));

            return list;
        }

        private IList<SecurityEntity> ListRolesForRole(string p_RoleName)
        {
            var role = m_RoleFactory.FromName(p_RoleName);
            // Roles are the parents of p_RoleName and pass through the same existence check,
            // reported with AccountType.Role.
            return m_RolesInRolesManager.GetRolesForRole(role, false).Where(group => EnsureRoleExists(group.Name, p_RoleName, AccountType.Role)).Select(group => SecurityEntity.CreateGroup(group.Name)).ToList();
        }

        /// <summary>
        /// Creates the event and context, lets the caller build the handler around them, and
        /// records the context before queueing. This way, a full rebuild can inspect every handler
        /// it started once the pool finishes.
        /// </summary>
        private void ProcessThreadHandler(Func<System.Threading.ManualResetEvent, ThreadHandlerContext, IThreadHandler> p_CreateThreadHandler)
        {
            var eventHandle = m_ThreadHandlerUtility.CreateManualResetEvent();
            var threadContext = m_ThreadHandlerUtility.CreateThreadHandlerContext();
            var threadHandler = p_CreateThreadHandler.Invoke(eventHandle, threadContext);
            m_ThreadHandlerContexts.Add(threadContext);
            m_ManagedThreadPool.Queue(threadHandler);
        }

        private string GetGlobalEveryoneRoleName()
        {
            // Queries the roles-in-roles manager each time it is called; GetGlobalEveryoneRole
            // caches the result.
            return m_RolesInRolesManager.GetEveryoneRole().Name;
        }

        private SecurityEntity GetGlobalEveryoneRole()
        {
            return m_GlobalEveryoneRole ?? (m_GlobalEveryoneRole = SecurityEntity.CreateGroup(GetGlobalEveryoneRoleName()));
        }

        private SecurityEntity GetGlobalSitecoreAdministratorsRole()
        {
            // The group name is fixed; it is created once and reused.
            return m_GlobalSitecoreAdministratorsRole ??
                   (m_GlobalSitecoreAdministratorsRole = SecurityEntity.CreateGroup("aldevel_SitecoreAdministrators"));
        }

        /// <summary>
        /// A missing user throws unless PermissionsExpansionSkipInvalidIdentities is true; in that
        /// case a warning is logged and an empty list is returned. An existing user runs the
        /// mappings pipeline, and each returned mapping becomes a user entity.
        /// </summary>
        private IEnumerable<SecurityEntity> ExpandUserMappings(string p_UserName)
        {
            var userExists = m_SecurityEntityUtilities.UserExists(p_UserName);

            // if the users are required
            if (!userExists && !m_AldevelSettings.PermissionsExpansionSkipInvalidIdentities)
            {
                throw new MissingEntityException(FormatUserMissingMessage(p_UserName));
            }

            var returnedUserMappings = new List<SecurityEntity>();

            if (!userExists)
            {
                s_Logger.Warn(FormatUserMissingMessage(p_UserName));
            }
            else
            {
                var getUserMappingsArgs = new GetUserMappingsArgs(p_UserName);
                // The pipeline fills getUserMappingsArgs.Mappings, which is read right after it
                // returns.
                m_PipelineRunnerHandler.RunPipeline(getUserMappingsArgs);

                getUserMappingsArgs.Mappings
                    .SelectOrDefault(mapping => SecurityEntity.CreateUser(mapping.Name))
                    .ForEach(returnedUserMappings.Add);
            }

            return returnedUserMappings;
        }

        private string FormatUserMissingMessage(string p_UserName)
        {
            // Shared by the exception path and the warning path so both report the same text.
            return
                string.Format("The user '{0}' cannot be expanded because it is missing. Make sure custom domains are correctly configured in the Domain.config file.", p_UserName);
        }

        /// <summary>
        /// Logs the specified info message.
        /// </summary>
        /// <param name="p_Message">The log message.</param>
        /// <param name="p_Status">The rebuild status.</param>
        private void LogInfo(string p_Message, RebuildPhaseStatus p_Status = RebuildPhaseStatus.Unknown)
        {
            // Writes the message to the log and also reports it as a status update for the
            // provider-synchronization phase of this index's rebuild. Unknown is the status unless
            // a caller passes one.
            var message = LoggerUtilities.FormatPermissionsSynchronizationTaskMessage(m_SecurityProviderName, p_Message);
            s_Logger.Info(message);
            m_RebuildStatusReporter.ReportRebuildStatusUpdate(m_IndexDatabaseProperties.IndexName, RebuildPhase.SynchronizeIndexSecurityProvider, p_Status, p_Message);
        }

        /// <summary>
        /// Groups go into Members as an expanded role and users go into Mappings as an expanded
        /// user. A type that is neither gives an empty set, which the caller still pushes.
        /// </summary>
        private SecurityEntitySet CreateSecurityEntitySet(string p_EntityName, string p_EntityType)
        {
            var entitySet = new SecurityEntitySet();
            var accountType = new SecurityProviderAccountType(p_EntityType);
            if (accountType.IsGroup)
            {
                entitySet.Members = new List<ExpandedSecurityEntity>
                {
                    CreateExpandedRole(p_EntityName)
                };
            }
            else if (accountType.IsUser)
            {
                // The provider type string is converted back to a Sitecore account type before the
                // account is looked up.
                var account = m_AccountFactory.FromName(p_EntityName, SecurityProviderAccountType.ToSitecoreAccountType(p_EntityType));
                entitySet.Mappings = new List<ExpandedSecurityEntity>
                {
                    CreateExpandedUser(account)
                };
            }

            return entitySet;
        }

        private SecurityEntitySet CreateDeleteSecurityEntitySet(string p_EntityName, string p_EntityType)
        {
            return new SecurityEntitySet
            {
                DeletedEntities = new List<ExpandedSecurityEntity>
                {
                    new ExpandedSecurityEntity
                    {
                        // The entity type is sent upper-cased, whatever case the caller used.
                        Identity = new SecurityEntity(p_EntityName, p_EntityType.ToUpperInvariant())
                    }
                }
            };
        }
        #endregion Methods
    }
}
