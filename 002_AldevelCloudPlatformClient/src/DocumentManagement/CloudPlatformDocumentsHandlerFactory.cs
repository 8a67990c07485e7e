/*
 * Turns collaborators supplied by the caller into a CloudPlatformDocumentsHandler and adds several
 * objects of its own. It holds no state, so one instance can serve any number of calls. Each call
 * checks its arguments and creates fresh thread pool factory, database properties, batcher and
 * rebuild status objects. It takes the index custodian and the critical exception handler from
 * static accessors instead of parameters.
 */
using Aldevel.CloudPlatformClient.CleanUpAfterRebuild;
using Aldevel.CloudPlatformClient.ThreadPool;
using Aldevel.CloudPlatformClientBase;
using Aldevel.Framework;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Items;
using Aldevel.Framework.Rebuild;
using Aldevel.Framework.Synchronization;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Utils;
using Aldevel.SearchServiceProvider.Rest;

namespace Aldevel.CloudPlatformClient.DocumentManagement
{
    /// <summary>
    /// Has no fields, so each handler it creates depends only on that call's arguments and the
    /// objects built inside CreateDocumentsHandler.
    /// </summary>
    public class CloudPlatformDocumentsHandlerFactory : ICloudPlatformDocumentsHandlerFactory
    {
        public ICloudPlatformDocumentsHandler CreateDocumentsHandler
            (
                AldevelIndexConfiguration p_Configuration,
                IAldevelFieldMap p_AldevelFieldMap,
                ICloudPlatformClient p_CloudPlatformClient,
                ICloudIndexableDocumentFactory p_CloudIndexableDocumentFactory,
                IThreadHandlerFactory p_ThreadHandlerFactory,
                IThreadHandlerUtility p_ThreadHandlerUtility,
                IThreadContextFactory p_ThreadContextFactory,
                IAccountFactory p_AccountFactory,
                ISearchQueryHelper p_SearchQueryHelper,
                IPollerFactory p_PollerFactory,
                ICleanUpIndexAfterRebuildPerformer p_CleanUpIndexAfterRebuildPerformer,
                IAldevelSettings p_AldevelSettings
            )
        {
            // Arguments are checked before anything is constructed, so a rejected null stops the
            // call before any helper object or handler is created.
            Precondition.NotNull(p_Configuration, () => p_Configuration);
            Precondition.NotNull(p_AldevelFieldMap, () => p_AldevelFieldMap);
            Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);
            Precondition.NotNull(p_CloudIndexableDocumentFactory, () => p_CloudIndexableDocumentFactory);
            Precondition.NotNull(p_ThreadHandlerFactory, () => p_ThreadHandlerFactory);
            Precondition.NotNull(p_ThreadHandlerUtility, () => p_ThreadHandlerUtility);
            Precondition.NotNull(p_ThreadContextFactory, () => p_ThreadContextFactory);
            Precondition.NotNull(p_AccountFactory, () => p_AccountFactory);
            Precondition.NotNull(p_SearchQueryHelper, () => p_SearchQueryHelper);
            Precondition.NotNull(p_PollerFactory, () => p_PollerFactory);
            Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);

            // The thread context factory goes in twice: once on its own and once wrapped in a new
            // ManagedThreadPoolFactory. IndexCustodianProvider.GetInstance() and
            // CriticalExceptionHandler.Instance come from static accessors, so callers of this
            // method cannot replace them.
            return
                new CloudPlatformDocumentsHandler(
                    p_Configuration,
                    p_AldevelFieldMap,
                    p_CloudPlatformClient,
                    p_CloudIndexableDocumentFactory,
                    new ManagedThreadPoolFactory(p_ThreadContextFactory),
                    p_ThreadHandlerFactory,
                    p_ThreadHandlerUtility,
                    p_ThreadContextFactory,
                    p_AccountFactory,
                    p_SearchQueryHelper,
                    p_PollerFactory,
                    p_AldevelSettings,
                    IndexCustodianProvider.GetInstance(),
                    new IndexDatabasePropertiesFactory(),
                    new IndexableDocumentBatcherFactory(),
                    new RebuildStatusReporter(),
                    CriticalExceptionHandler.Instance
                );
        }
    }
}
