using Aldevel.CloudPlatformClient.CleanUpAfterRebuild;
using Aldevel.CloudPlatformClient.ThreadPool;
using Aldevel.CloudPlatformClientBase;
using Aldevel.Framework;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Items;
using Aldevel.Framework.Synchronization;
using Aldevel.SearchServiceProvider.Rest;

namespace Aldevel.CloudPlatformClient.DocumentManagement
{
  /// <summary>
  /// Wires every collaborator a documents handler needs: thread handlers and contexts, accounts,
  /// query helper, pollers, the post-rebuild clean-up performer and settings. All of them are
  /// injected so that each one can be substituted. The thread context factory is a parameter that
  /// the documentation list does not mention. Adding a parameter here breaks every implementation
  /// and every caller at once.
  /// </summary>
  public interface ICloudPlatformDocumentsHandlerFactory
  {
    /// <summary>
    /// Creates a <see cref="ICloudPlatformDocumentsHandler"/>.
    /// </summary>
    /// <param name="p_Configuration">The <see cref="IAldevelIndexConfiguration"/>.</param>
    /// <param name="p_AldevelFieldMap">The <see cref="IAldevelFieldMap"/>.</param>
    /// <param name="p_CloudPlatformClient">The <see cref="ICloudPlatformClient"/>.</param>
    /// <param name="p_CloudIndexableDocumentFactory">The <see cref="ICloudIndexableDocumentFactory"/>.</param>
    /// <param name="p_ThreadHandlerFactory">The <see cref="IThreadHandlerFactory"/>.</param>
    /// <param name="p_ThreadHandlerUtility">The <see cref="IThreadHandlerUtility"/>.</param>
    /// <param name="p_AccountFactory">The <see cref="IAccountFactory"/>.</param>
    /// <param name="p_SearchQueryHelper">The <see cref="ISearchQueryHelper"/>.</param>
    /// <param name="p_PollerFactory">The <see cref="IPollerFactory"/>.</param>
    /// <param name="p_CleanUpIndexAfterRebuildPerformer">The <see cref="ICleanUpIndexAfterRebuildPerformer"/>.</param>
    /// <param name="p_AldevelSettings">The <see cref="IAldevelSettings"/>.</param>
    /// <returns>The <see cref="ICloudPlatformDocumentsHandler"/>.</returns>
    ICloudPlatformDocumentsHandler CreateDocumentsHandler(AldevelIndexConfiguration p_Configuration,
      IAldevelFieldMap p_AldevelFieldMap, ICloudPlatformClient p_CloudPlatformClient,
      ICloudIndexableDocumentFactory p_CloudIndexableDocumentFactory, IThreadHandlerFactory p_ThreadHandlerFactory,
      IThreadHandlerUtility p_ThreadHandlerUtility, IThreadContextFactory p_ThreadContextFactory, IAccountFactory p_AccountFactory,
      ISearchQueryHelper p_SearchQueryHelper, IPollerFactory p_PollerFactory, ICleanUpIndexAfterRebuildPerformer p_CleanUpIndexAfterRebuildPerformer,
      IAldevelSettings p_AldevelSettings);
  }
}
