/*
 * Writes index documents for content items on top of AbstractIndexOperations. Initialize assembles
 * a document builder factory from the index configuration (field readers, field configuration,
 * item links, access rules, boosting) and stores a new document factory in the inherited
 * m_DocumentFactory field. Update writes the documents of one indexable through the inherited
 * UpdateDocuments. When the configuration enables it and no rebuild job is running, Update then
 * does the same for each item that refers to it.
 */
using System.Reflection;
using Aldevel.Analytics;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Items;
using Aldevel.Framework.Jobs;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Sites;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Documents;
using Aldevel.SearchProvider.Documents.BinaryDataPropertiesWriter;
using Aldevel.SearchProvider.FieldConfiguration;
using Aldevel.SearchProvider.FieldReaders;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider
{
  /// <summary>
  /// Index operations for content items: documents are built by the content document builders,
  /// and an updated item also updates the items that refer to it, except during a rebuild.
  /// </summary>
  public class IndexOperations : AbstractIndexOperations
  {
    /// <summary>
    /// One logger for the class, named by its declaring type.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly IReferrerItemsFetcher m_ReferrerItemsFetcher;
    private readonly IJobUtilities m_JobUtilities;
    private readonly ISiteContextFactory m_SiteContextFactory;

    /// <summary>
    /// Null collaborators fail here rather than at the first Update.
    /// </summary>
    public IndexOperations(IPipelineRunnerHandler p_PipelineRunnerHandler, IReferrerItemsFetcher p_ReferrerItemsFetcher, IJobUtilities p_JobUtilities, ISiteContextFactory p_SiteContextFactory)
      : base(p_PipelineRunnerHandler)
    {
      Precondition.NotNull(() => p_ReferrerItemsFetcher);
      Precondition.NotNull(() => p_JobUtilities);
      Precondition.NotNull(() => p_SiteContextFactory);

      m_ReferrerItemsFetcher = p_ReferrerItemsFetcher;
      m_JobUtilities = p_JobUtilities;
      m_SiteContextFactory = p_SiteContextFactory;
    }

    /// <summary>
    /// Each call builds a new factory chain and replaces the previous document factory.
    /// </summary>
    public override void Initialize(AldevelIndexConfiguration p_Configuration, IBinaryDataPropertiesWriter p_BinaryDataPropertiesWriter)
    {
      s_Logger.TraceEntering("Initialize");
      Precondition.NotNull(() => p_Configuration);

      IItemLinkFactory itemLinkFactory = new ItemLinkFactory(p_Configuration, new UrlUtilities(), m_SiteContextFactory, m_PipelineRunnerHandler);
      IDocumentBuilderFactory documentBuilderFactory = new DocumentBuilderFactory(new FieldReaderFactory(p_Configuration.FieldReaders),
                                                                                  new FieldConfigurationFactory(p_Configuration),
                                                                                  itemLinkFactory,
                                                                                  new AccessRulesHierarchyFactory(new IndexableAccountFactory()),
                                                                                  m_PipelineRunnerHandler,
                                                                                  new BoostingManagerWrapper(),
                                                                                  p_Configuration);
      m_DocumentFactory = new DocumentFactory(documentBuilderFactory, new AnalyticsHelper());

      s_Logger.TraceExiting("Initialize");
    }

    public override void Update(IIndexable p_Indexable, IProviderUpdateContext p_Context, ProviderIndexConfiguration p_IndexConfiguration)
    {
      s_Logger.TraceEntering("Update");
      Precondition.NotNull(() => p_Indexable);
      Precondition.NotNull(() => p_Context);
      Precondition.NotNull(() => p_IndexConfiguration);

      // Writes the given indexable's documents into the update context through the inherited
      // helper, using the given configuration.
      UpdateDocuments(p_Context, p_Indexable, p_IndexConfiguration);

      // A rebuild crawls every item anyway, so the referrers are only updated on a partial update.
      if ((p_IndexConfiguration as AldevelIndexConfiguration)?.IndexReferrerItemsOnUpdate == true && !m_JobUtilities.IsRebuildJobRunning())
      {
        // The condition above is false when the configuration is not an AldevelIndexConfiguration,
        // since the null-conditional yields null. Referrers go straight to UpdateDocuments rather
        // than to Update, so their own referrers are not fetched. For example, if B refers to A
        // and C refers to B, updating A updates A and B but not C.
        foreach (IIndexableWrapper referrer in m_ReferrerItemsFetcher.FetchReferrerItems(new IndexableWrapper(p_Indexable)))
        {
          UpdateDocuments(p_Context, referrer.Indexable, p_IndexConfiguration);
        }
      }

      s_Logger.TraceExiting("Update");
    }
  }
}
